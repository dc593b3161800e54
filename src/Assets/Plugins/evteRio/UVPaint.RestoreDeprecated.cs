/*
 * Paints a decal onto the renderers under a target object, redrawing the pixels it covers from
 * textures kept in each renderer's RestoreContainer and saving the result as new render textures.
 * It works through shared static objects that Detect() prepares: Dec, which carries the projector,
 * the offscreen camera newcam, and a quad whose texture is the renderer's current one. Each
 * renderer in range is moved alone onto a separate layer. The camera then renders the quad with
 * the projector's output onto a new RenderTexture, which becomes the material's main texture.
 */
using System.Collections.Generic;
using System;
using App;
using UnityEngine;

namespace evteRio
{

    public partial class UVPaint : MonoBehaviour
    {
        [Obsolete("This Constructor has been deprecated. Use UVPaint.Restore (GameObject TargetGameObject,Vector3 SpotPosition,Quaternion SpotRotation,Texture2D Decal, UVPaint Options[] ", false)]

        public static void Restore(GameObject TargetGameObject, Vector3 SpotPosition, Quaternion SpotRotation, Texture2D Decal, float Size, float Normalized_Alpha)
        {
            // Detect() runs first because every later step uses Dec, projector, newcam,
            // QuadTransform and QuadRenderer.
            Detect();
            Dec.gameObject.SetActive(true);

            Dec.position = SpotPosition;
            Dec.rotation = SpotRotation;
            // Moves Dec back along its own forward axis by a configured distance, so the projector
            // starts a little behind the spot.
            Dec.Translate(-Dec.forward * ConstantProvider.GetFloat(988), (Space)ConstantProvider.GetInt(992));

            // The projector's reach grows in step with Size, so doubling Size doubles the far clip
            // plane.
            float CullingDistance = ConstantProvider.GetFloat(996) * Size;
            projector.farClipPlane = CullingDistance;

            // The factor of ten applies only to the quad's scale below; the projector keeps the
            // unscaled distance.
            CullingDistance *= 10;

            QuadTransform.gameObject.SetActive(true);
            // Parenting to Dec and resetting local rotation keeps the quad square in front of the
            // projector and camera.
            QuadTransform.parent = Dec;
            QuadTransform.localScale = new Vector3(CullingDistance, CullingDistance, ConstantProvider.GetFloat(1008));
            QuadTransform.localPosition = new Vector3(ConstantProvider.GetFloat(1012), ConstantProvider.GetFloat(1016), ConstantProvider.GetFloat(1020));

            QuadTransform.localRotation = Quaternion.identity;

            projector.material = GetMaterialRestore();
            // The decal is drawn in white RGB, with Normalized_Alpha as its opacity.
            projector.material.color = new Color(1, 1, 1, Normalized_Alpha);

            // The camera takes the projector's reach, so its frustum planes pick out the renderers
            // the decal can touch.
            newcam.farClipPlane = projector.farClipPlane;
            RestoreContainer RestoreElement = null;
            var planes = GeometryUtility.CalculateFrustumPlanes(newcam);
            var lay = ConstantProvider.GetInt(1036);
            projector.gameObject.layer = 10;

            Renderer[] list = TargetGameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < list.Length; i++)
            {
                // Renderers with IgnoreUVPaint, or whose bounds lie outside the frustum, are left
                // untouched.
                if (list[i].GetComponent<IgnoreUVPaint>() == null)
                {
                    if (GeometryUtility.TestPlanesAABB(planes, list[i].bounds))
                    {
                        RestoreElement = list[i].GetComponent<RestoreContainer>();
                        var currentLayer = list[i].gameObject.layer;
                        // lay drops again for every renderer in range and is never reset during
                        // the call. The projector ignores every layer except lay, and the camera
                        // sees a base mask plus lay, so each renderer is isolated.
                        lay -= ConstantProvider.GetInt(1056);
                        list[i].gameObject.layer = lay;
                        projector.ignoreLayers = ~(1 << lay);
                        newcam.cullingMask = ConstantProvider.GetInt(1068) | (1 << lay);
                        // Renderers in range without a RestoreContainer only have their layer
                        // changed and then restored; nothing is rendered for them.
                        if (RestoreElement != null)
                        {
                            if (list[i].materials.Length == 1)
                            {
                                var Shd = list[i].material.shader;
                                // The original shader is held in Shd while EmptyShader is used for
                                // the capture, then put back once the new texture is assigned.
                                list[i].material.shader = EmptyShader;
                                // The new texture copies the size of the current main texture and
                                // gets the StringTable.Get(1) name, so later calls can recognise
                                // it.
                                RenderTexture t = new RenderTexture(list[i].material.mainTexture.width, list[i].material.mainTexture.height, 0, RenderTextureFormat.ARGB32);
                                t.name = StringTable.Get(1); t.wrapMode = TextureWrapMode.Repeat;
                                QuadRenderer.material.mainTexture = list[i].material.mainTexture;
                                projector.material.SetTexture("_MainTex", Decal);
                                projector.material.SetTexture("_ColoredTex", RestoreElement.Textures[0]);
                                newcam.targetTexture = t;
                                newcam.Render();
                                // The old main texture is destroyed only when its name matches one
                                // of the two StringTable names, so textures not made this way
                                // survive.
                                if (list[i].material.mainTexture.name == StringTable.Get(1) || list[i].material.mainTexture.name == StringTable.Get(27))
                                {
                                    Destroy(list[i].material.mainTexture);
                                }
                                list[i].material.mainTexture = t;
                                list[i].material.shader = Shd;
                            }
                            else
                            {
                                // The original shaders are stored by material index, so after each
                                // pass all of them can be put back.
                                var Shader1 = new List<Shader>();
                                for (int j = 0; j < list[i].materials.Length; j++)
                                {
                                    Shader1.Add(list[i].materials[j].shader);
                                }
                                for (int l = 0; l < list[i].materials.Length; l++)
                                {
                                    var Shd = list[i].materials[l].shader;
                                    list[i].materials[l].shader = EmptyShader;
                                    // While material l is baked, every other material uses
                                    // IgnoreProjector, so only l receives the decal.
                                    for (int k = 0; k < list[i].materials.Length; k++)
                                    {
                                        if (list[i].materials[k] != list[i].materials[l])
                                        {
                                            list[i].materials[k].shader = IgnoreProjector;
                                        }
                                    }

                                    RenderTexture t = new RenderTexture(list[i].materials[l].mainTexture.width, list[i].materials[l].mainTexture.height, 0, RenderTextureFormat.ARGB32);
                                    t.name = StringTable.Get(1); t.wrapMode = TextureWrapMode.Repeat;
                                    QuadRenderer.material.mainTexture = list[i].materials[l].mainTexture;
                                    projector.material.SetTexture("_MainTex", Decal);
                                    // Textures are matched to materials by index, so the
                                    // RestoreContainer needs at least as many textures as the
                                    // renderer has materials.
                                    projector.material.SetTexture("_ColoredTex", RestoreElement.Textures[l]);
                                    newcam.targetTexture = t;
                                    newcam.Render();
                                    if (list[i].materials[l].mainTexture.name == StringTable.Get(1) || list[i].materials[l].mainTexture.name == StringTable.Get(27))
                                    {
                                        Destroy(list[i].materials[l].mainTexture);
                                    }
                                    list[i].materials[l].mainTexture = t;
                                    list[i].materials[l].shader = Shd;

                                    for (int k = 0; k < list[i].materials.Length; k++)
                                    {
                                        list[i].materials[k].shader = Shader1[k];
                                    }
                                }
                            }
                        }
                        newcam.enabled = ConstantProvider.GetInt(1172) != 0;
                        // The renderer gets its original layer back once its textures are
                        // replaced.
                        list[i].gameObject.layer = currentLayer;
                    }
                }
            }

            // Clearing the quad texture and the camera target drops the shared references to the
            // last textures before Dec is hidden.
            QuadRenderer.material.mainTexture = null;
            newcam.targetTexture = null;
            Dec.gameObject.SetActive(false);

        }



    }

}
