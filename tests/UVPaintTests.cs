using System.IO;
using evteRio;
using UnityEngine;
using Xunit;

// UVPaint's state is static: these tests run one after another, in one class.
public class UVPaintTests
{
    static readonly GameObject Scene = UnityHost.Start();
    static readonly Texture2D Decal = new Texture2D(8, 8);
    static readonly Vector3 Spot = new Vector3(0, 0, 0);
    static readonly Vector3 OutOfReach = new Vector3(100, 0, 0);

    static Renderer Part(GameObject target, Vector3 position, params Material[] materials)
    {
        var part = new GameObject("Part");
        part.transform.parent = target.transform;
        part.transform.position = position;
        Renderer renderer = part.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = materials;
        return renderer;
    }

    static Material Textured(int width, int height)
    {
        var material = new Material(new Shader());
        material.mainTexture = new Texture2D(width, height);
        return material;
    }

    static Texture Kept(Renderer renderer, int index = 0)
    {
        return renderer.GetComponent<RestoreContainer>().Texture_by_Property[index]["_MainTex"];
    }

    static void AssertPainted(Texture painted, int width, int height)
    {
        Assert.IsType<RenderTexture>(painted);
        Assert.Equal("UVPaint_RenderTexture", painted.name);
        Assert.Equal((width, height), (painted.width, painted.height));
    }

    [Fact]
    public void Create_PaintsEachTextureAndKeepsTheOriginal()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(64, 32));
        Texture original = renderer.sharedMaterial.mainTexture;

        UVPaint.Create(target, Spot, Quaternion.identity, Decal);

        AssertPainted(renderer.sharedMaterial.mainTexture, 64, 32);
        Assert.Same(original, Kept(renderer));
    }

    [Fact]
    public void Restore_PaintsTheKeptTextureBack()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(32, 16));
        Texture original = renderer.sharedMaterial.mainTexture;
        UVPaint.Create(target, Spot, Quaternion.identity, Decal);
        Texture painted = renderer.sharedMaterial.mainTexture;

        UVPaint.Restore(target, Spot, Quaternion.identity, Decal);

        Assert.NotSame(painted, renderer.sharedMaterial.mainTexture);
        Assert.False(painted);
        AssertPainted(renderer.sharedMaterial.mainTexture, 32, 16);
        Assert.Same(original, Scene.GetComponent<Projector>().material.GetTexture("_MainMap"));
    }

    [Fact]
    public void SaveStateForRestore_MakesThePaintedTextureTheRestorePoint()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(16, 48));
        Texture original = renderer.sharedMaterial.mainTexture;
        UVPaint.Create(target, Spot, Quaternion.identity, Decal);

        UVPaint.SaveStateForRestore(target);

        Texture point = Kept(renderer);
        Assert.IsType<Texture2D>(point);
        Assert.NotSame(original, point);
        Assert.Equal((16, 48), (point.width, point.height));
    }

    [Fact]
    public void FullRestore_PutsTheSavedTexturesBack()
    {
        var target = new GameObject("Target");
        Renderer one = Part(target, Spot, Textured(16, 16));
        Renderer two = Part(target, Spot, Textured(8, 8));
        UVPaint.Create(target, Spot, Quaternion.identity, Decal);
        UVPaint.SaveStateForRestore(target);
        UVPaint.Create(target, Spot, Quaternion.identity, Decal);
        Assert.NotSame(Kept(one), one.sharedMaterial.mainTexture);

        UVPaint.FullRestore(target);

        Assert.Same(Kept(one), one.sharedMaterial.mainTexture);
        Assert.Same(Kept(two), two.sharedMaterial.mainTexture);
    }

    [Fact]
    public void FIX_WritesEachPaintedTextureAsPngAndPutsItOnTheMaterial()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(40, 24));
        UVPaint.Create(target, Spot, Quaternion.identity, Decal);
        Texture painted = renderer.sharedMaterial.mainTexture;
        string folder = Directory.CreateTempSubdirectory().FullName;

        UVPaint.FIX(renderer, folder + "/plain");
        UVPaint.FIX(renderer, folder + "/slash/");

        foreach (string under in new[] { "plain", "slash" })
        {
            byte[] png = File.ReadAllBytes(Path.Combine(folder, under, "Part_MainTex0", "Texture.png"));
            Assert.Equal((40, 24), (png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]));
        }
        Texture baked = renderer.sharedMaterial.mainTexture;
        Assert.IsType<Texture2D>(baked);
        Assert.Equal("UVPaint_Texture", baked.name);
        Assert.False(painted);
        Directory.Delete(folder, true);
    }

#pragma warning disable CS0618
    [Fact]
    public void DeprecatedCreate_PaintsAndKeepsTheOriginal()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(16, 16));
        Texture original = renderer.sharedMaterial.mainTexture;

        UVPaint.Create(target, Spot, Quaternion.identity, Decal, false, 10, Color.white);

        Assert.IsType<RenderTexture>(renderer.sharedMaterial.mainTexture);
        Assert.Same(original, renderer.GetComponent<RestoreContainer>().Textures[0]);
    }

    [Fact]
    public void DeprecatedRestore_PaintsTheOriginalBack()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(16, 16));
        Texture original = renderer.sharedMaterial.mainTexture;
        UVPaint.Create(target, Spot, Quaternion.identity, Decal, false, 10, Color.white);
        Texture painted = renderer.sharedMaterial.mainTexture;

        UVPaint.Restore(target, Spot, Quaternion.identity, Decal, 10, 1);

        Assert.IsType<RenderTexture>(renderer.sharedMaterial.mainTexture);
        Assert.NotSame(painted, renderer.sharedMaterial.mainTexture);
        Assert.Same(original, Scene.GetComponent<Projector>().material.GetTexture("_ColoredTex"));
    }
#pragma warning restore CS0618

    [Fact]
    public void Create_SkipsIgnoredFarAndPropertylessRenderers_AndKeepsLayers()
    {
        var target = new GameObject("Target");
        Renderer ignored = Part(target, Spot, Textured(16, 16));
        ignored.gameObject.AddComponent<IgnoreUVPaint>();
        Renderer far = Part(target, OutOfReach, Textured(16, 16));
        Renderer bare = Part(target, Spot, new Material(new Shader()));
        Renderer painted = Part(target, Spot, Textured(16, 16));
        Texture ignoredTexture = ignored.sharedMaterial.mainTexture, farTexture = far.sharedMaterial.mainTexture;
        foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
            renderer.gameObject.layer = 3;

        UVPaint.Create(target, Spot, Quaternion.identity, Decal);

        Assert.Same(ignoredTexture, ignored.sharedMaterial.mainTexture);
        Assert.Same(farTexture, far.sharedMaterial.mainTexture);
        Assert.False(bare.sharedMaterial.HasProperty("_MainTex"));
        AssertPainted(painted.sharedMaterial.mainTexture, 16, 16);
        Assert.All(target.GetComponentsInChildren<Renderer>(), renderer => Assert.Equal(3, renderer.gameObject.layer));
    }

    [Fact]
    public void Create_FollowsThePropertyAndSharedMaterialOptions()
    {
        var target = new GameObject("Target");
        Material bumped = Textured(16, 16);
        bumped.SetTexture("_BumpMap", new Texture2D(8, 8));
        Renderer renderer = Part(target, Spot, bumped);
        Texture main = bumped.mainTexture;
        UVPaint.Create(target, Spot, Quaternion.identity, Decal, new UVPaint_Options { Shader_Property_Name = "_BumpMap" });
        AssertPainted(renderer.sharedMaterial.GetTexture("_BumpMap"), 8, 8);
        Assert.Same(main, renderer.sharedMaterial.mainTexture);

        foreach (bool shared in new[] { true, false })
        {
            target = new GameObject("Target");
            Material material = Textured(16, 16);
            Texture original = material.mainTexture;
            Renderer painted = Part(target, Spot, material);
            Renderer other = Part(new GameObject("Other"), Spot, material);

            UVPaint.Create(target, Spot, Quaternion.identity, Decal, new UVPaint_Options { Edit_As_SharedMaterial = shared });

            AssertPainted(painted.sharedMaterial.mainTexture, 16, 16);
            Assert.Equal(shared, other.sharedMaterial.mainTexture != original);
        }
    }

    [Fact]
    public void Restore_LeavesARendererWithoutRestoreContainerAsItWas()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(16, 16));
        Texture original = renderer.sharedMaterial.mainTexture;

        UVPaint.Restore(target, Spot, Quaternion.identity, Decal);

        Assert.Same(original, renderer.sharedMaterial.mainTexture);
        Assert.Null(renderer.GetComponent<RestoreContainer>());
    }

    [Fact]
    public void SaveStateForRestore_DestroysTheRestorePointItReplaces()
    {
        var target = new GameObject("Target");
        Renderer renderer = Part(target, Spot, Textured(16, 16));
        UVPaint.Create(target, Spot, Quaternion.identity, Decal);
        UVPaint.SaveStateForRestore(target);
        Texture first = Kept(renderer);

        UVPaint.SaveStateForRestore(target);

        Assert.NotSame(first, Kept(renderer));
        Assert.False(first);
        Assert.True(Kept(renderer));
    }

    [Fact]
    public void Create_PaintsEachMaterialOfATwoMaterialRenderer_AndKeepsTheirShaders()
    {
        var target = new GameObject("Target");
        Material first = Textured(16, 16), second = Textured(32, 32);
        Shader firstShader = first.shader, secondShader = second.shader;
        Renderer renderer = Part(target, Spot, first, second);

        UVPaint.Create(target, Spot, Quaternion.identity, Decal);

        AssertPainted(renderer.sharedMaterials[0].mainTexture, 16, 16);
        AssertPainted(renderer.sharedMaterials[1].mainTexture, 32, 32);
        Assert.Same(firstShader, renderer.sharedMaterials[0].shader);
        Assert.Same(secondShader, renderer.sharedMaterials[1].shader);
        Assert.Same(second.mainTexture, Kept(renderer, 1));
    }
}
