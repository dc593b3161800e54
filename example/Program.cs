using System;
using System.Collections.Generic;
using System.IO;
using evteRio;
using UnityEngine;

// A game script: a target with four renderers, then each job of UVPaint in turn.
static class Program
{
    static void Main(string[] args)
    {
        UnityHost.Start();

        var target = new GameObject("Target");
        Renderer one = Part(target, "One", new Vector3(0, 0, 0), new Texture2D(64, 64));
        Renderer two = Part(target, "Two", new Vector3(0, 0.5f, 0), new Texture2D(32, 32), new Texture2D(128, 64));
        Part(target, "Ignored", new Vector3(0, 0, 0), new Texture2D(16, 16)).gameObject.AddComponent<IgnoreUVPaint>();
        Part(target, "Far", new Vector3(100, 0, 0), new Texture2D(16, 16));

        var decal = new Texture2D(8, 8);
        Vector3 spot = new Vector3(0, 0, 0);
        Quaternion rotation = Quaternion.identity;

        Print("0. The target", target);
        UVPaint.Create(target, spot, rotation, decal);
        Print("1. Create", target);
        UVPaint.Restore(target, spot, rotation, decal);
        Print("2. Restore", target);
        UVPaint.SaveStateForRestore(target);
        Print("3. SaveStateForRestore", target);
        UVPaint.Create(target, spot, rotation, decal, new UVPaint_Options { Decal_Size = 2 });
        UVPaint.FullRestore(target);
        Print("4. Create, then FullRestore", target);
        UVPaint.FIX(one, args[0]);
        UVPaint.FIX(two, args[0]);
        Print("5. FIX", target);
        foreach (string png in Directory.GetFiles(args[0], "*.png", SearchOption.AllDirectories))
        {
            byte[] head = File.ReadAllBytes(png);
            Console.WriteLine("   {0}: {1}x{2}", png, head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19], head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]);
        }
#pragma warning disable CS0618
        UVPaint.Create(target, spot, rotation, decal, false, 10, Color.white);
        Print("6. Create, deprecated", target);
        UVPaint.Restore(target, spot, rotation, decal, 10, 1);
        Print("7. Restore, deprecated", target);
#pragma warning restore CS0618
    }

    static Renderer Part(GameObject target, string name, Vector3 position, params Texture2D[] textures)
    {
        var part = new GameObject(name);
        part.transform.parent = target.transform;
        part.transform.position = position;
        var materials = new Material[textures.Length];
        for (int i = 0; i < textures.Length; i++)
        {
            textures[i].name = name + "_Texture" + i;
            materials[i] = new Material(new Shader());
            materials[i].mainTexture = textures[i];
        }
        Renderer renderer = part.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = materials;
        return renderer;
    }

    static readonly Dictionary<string, Texture> shown = new Dictionary<string, Texture>();

    static void Print(string job, GameObject target)
    {
        Console.WriteLine(job);
        foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
        {
            RestoreContainer container = renderer.GetComponent<RestoreContainer>();
            for (int i = 0; i < renderer.sharedMaterials.Length; i++)
            {
                string slot = renderer.name + "[" + i + "]";
                Texture texture = renderer.sharedMaterials[i].mainTexture;
                shown.TryGetValue(slot, out Texture last);
                Console.Write("   {0}: {1}{2}", slot, Describe(texture), last == null || texture == last ? "" : ", swapped");
                if (container != null)
                    Console.Write("; restore point {0}", Describe(container.Texture_by_Property[i]["_MainTex"]));
                Console.WriteLine();
                shown[slot] = texture;
            }
        }
    }

    static string Describe(Texture texture)
    {
        return texture.GetType().Name + " " + texture.name + " " + texture.width + "x" + texture.height;
    }
}
