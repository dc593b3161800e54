/*
 * Paints a decal into the main textures of renderers under a target object by rendering each one
 * into a new texture. A helper object Dec is placed at the spot, and the projector and the
 * orthographic camera newcam are given the same size. A quad parented to Dec is scaled to fill the
 * camera's view. For each renderer whose bounds fall inside the camera frustum, the renderer is
 * moved to a temporary layer so that only it is projected onto. The camera renders into a
 * temporary render texture, which replaces the material's main texture, and the first textures
 * seen are kept in a RestoreContainer.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

namespace evteRio
{
    public partial class UVPaint : MonoBehaviour
    {
        /// <summary>
        /// Takes a single size and color in place of an options array, and returns nothing.
        /// </summary>
        [Obsolete("This Constructor has been deprecated. Use UVPaint.Create (GameObject TargetGameObject,Vector3 SpotPosition,Quaternion SpotRotation,Texture2D Decal, UVPaint Options[] ")]
        //создать отпечаток
        public static void Create(GameObject TargetGameObject, Vector3 SpotPosition, Quaternion SpotRotation, Texture2D Decal, bool TwoSides, float Size, Color DecalColor)
        {
            Detect();
            Dec.gameObject.SetActive(true);
            Dec.transform.position = SpotPosition;
            Dec.transform.rotation = SpotRotation;
            // Steps back 0.01 units against the facing direction, so the projection starts just in
            // front of the surface point instead of on it.
            Dec.transform.position -= Dec.transform.forward / 100;
            // Size is scaled by 0.1, so Size 3 gives an orthographic half-size of 0.3.
            float sc = 0.1f * Size;

            projector.orthographicSize = sc;
            projector.material = GetMaterial(TwoSides);
            projector.material.color = DecalColor;
            // The camera covers exactly the area the projector covers, so the captured region
            // lines up with the decal.
            newcam.orthographicSize = projector.orthographicSize;

            // Orthographic size is half the view height, so doubling it makes the quad fill the
            // view: Size 3 gives a quad of 0.6 by 0.6.
            sc = newcam.orthographicSize * 2f;

            QuadTransform.gameObject.SetActive(true);
            QuadTransform.parent = Dec.transform;
            QuadTransform.localScale = new Vector3(sc, sc, 0);
            QuadTransform.localPosition = new Vector3(0, 0, 0);
            QuadTransform.localRotation = new Quaternion();
            // The frustum is computed once, after the camera is sized, and each renderer's bounds
            // are tested against it.
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(newcam);

            // Decremented before each use, so the first renderer hit goes to layer 21, the next to
            // 20, and so on.
            int RestoreLayerMask = 22;

            projector.gameObject.layer = 18;

            for (int i = 0; i < TargetGameObject.GetComponentsInChildren<Renderer>().Length; i++)
            {
                if (TargetGameObject.GetComponentsInChildren<Renderer>()[i].GetComponent<IgnoreUVPaint>() != null) continue;
                if (GeometryUtility.TestPlanesAABB(planes, TargetGameObject.GetComponentsInChildren<Renderer>()[i].bounds))
                {
                    int _oldLayer = TargetGameObject.GetComponentsInChildren<Renderer>()[i].gameObject.layer;
                    RestoreLayerMask--;
                    TargetGameObject.GetComponentsInChildren<Renderer>()[i].gameObject.layer = RestoreLayerMask;

                    // Because the projector ignores every layer except the renderer's temporary
                    // one, the decal lands only on this renderer. The & 31 keeps the shift count
                    // between 0 and 31.
                    projector.ignoreLayers = ~(1 << (RestoreLayerMask & 31));
                    // The camera sees layer 8 and this renderer's temporary layer.
                    newcam.cullingMask = 1 << 8 | 1 << (RestoreLayerMask & 31);


                    bool newContainer = false;
                    RestoreContainer restoreContainer;
                    // A container is added only the first time a renderer is painted. Its textures
                    // are filled only then, so later decals never overwrite the recorded
                    // originals.
                    if (TargetGameObject.GetComponentsInChildren<Renderer>()[i].GetComponent<RestoreContainer>() == null)
                    {
                        restoreContainer = TargetGameObject.GetComponentsInChildren<Renderer>()[i].gameObject.AddComponent<RestoreContainer>();

                        newContainer = true;
                    }
                    else
                    {
                        restoreContainer = TargetGameObject.GetComponentsInChildren<Renderer>()[i].GetComponent<RestoreContainer>();
                    }

                    // Reading material or materials on a Renderer gives it its own material
                    // instances, so these changes do not reach shared materials.
                    if (TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials.Length == 1)
                    {
                        Shader temp = TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.shader;
                        // The shader is swapped for EmptyShader only during the render and put
                        // back afterwards.
                        TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.shader = EmptyShader;
                        if (!TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture)
                            TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture = new Texture2D(512, 512);


                        if (newContainer)
                        {
                            restoreContainer.Textures = new Texture[1];
                            restoreContainer.Textures[0] = TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture;
                        }

                        RenderTexture rt =
                                        RenderTexture.GetTemporary(TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture.width, TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture.height, 0, RenderTextureFormat.ARGB32);

                        // This name marks textures created here, so the next decal on the same
                        // material can destroy them.
                        rt.name = "__TRASHCOLORED__";
                        rt.wrapMode = TextureWrapMode.Repeat;


                        // The quad shows the current texture, so earlier decals are carried into
                        // the new render.
                        QuadRenderer.material.mainTexture = TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture;

                        projector.material.SetTexture("_Decal", Decal);

                        newcam.targetTexture = rt;
                        newcam.Render();

                        // The old texture is destroyed only after the render has read it, and only
                        // if it was made here or is named ProceduralTexture.
                        if (TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture.name == "__TRASHCOLORED__" || TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture.name == "ProceduralTexture")
                            Destroy(TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture);

                        TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.mainTexture = rt;

                        TargetGameObject.GetComponentsInChildren<Renderer>()[i].material.shader = temp;
                    }
                    else
                    {
                        if (newContainer) restoreContainer.Textures = new Texture[TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials.Length];
                        // All shaders are recorded first so that each pass can restore every slot.
                        List<Shader> shaders = new List<Shader>();
                        for (int j = 0; j < TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials.Length; j++)
                        {
                            shaders.Add(TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].shader);
                        }
                        for (int j = 0; j < TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials.Length; j++)
                        {
                            Shader temp = TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].shader;
                            // The slot being painted uses EmptyShader, while every other slot gets
                            // IgnoreProjector, so one render touches one material.
                            TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].shader = EmptyShader;
                            for (int z = 0; z < TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials.Length; z++)
                            {
                                // Compares by reference, so only the current slot is skipped.
                                if (TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[z] == TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j]) continue;
                                TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[z].shader = IgnoreProjector;
                            }

                            if (!TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture)
                                TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture = new Texture2D(512, 512);

                            if (newContainer) restoreContainer.Textures[j] = TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture;

                            RenderTexture rt =
                                RenderTexture.GetTemporary(TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture.width,
                                    TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture.height, 0, RenderTextureFormat.ARGB32);
                            rt.name = "__TRASHCOLORED__";
                            rt.wrapMode = TextureWrapMode.Repeat;

                            QuadRenderer.material.mainTexture = TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture;

                            projector.material.SetTexture("_Decal", Decal);

                            newcam.targetTexture = rt;
                            newcam.Render();

                            if (TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture.name == "__TRASHCOLORED__" || TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture.name == "ProceduralTexture")
                                Destroy(TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture);
                            TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].mainTexture = rt;

                            TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[j].shader = temp;

                            // Every slot's shader is restored after each pass, undoing the
                            // IgnoreProjector swap before the next slot.
                            for (int z = 0; z < TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials.Length; z++)
                                TargetGameObject.GetComponentsInChildren<Renderer>()[i].materials[z].shader = shaders[z];
                        }
                    }

                    newcam.orthographic = true;
                    // The renderer's layer is put back only after both branches have finished
                    // rendering.
                    TargetGameObject.GetComponentsInChildren<Renderer>()[i].gameObject.layer = _oldLayer;
                }
            }
            // Clearing these references leaves no texture or material held by the shared helpers
            // between calls.
            QuadRenderer.material.mainTexture = null;
            projector.material = null;
            newcam.targetTexture = null;
            Dec.gameObject.SetActive(false);
        }

    }
}
