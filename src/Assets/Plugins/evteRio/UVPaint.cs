/*
 * Paints a decal into the textures of a target object's renderers. It projects the decal with a
 * projector and renders the result through an offscreen camera into temporary render textures,
 * which then replace the material textures. Create first renders a depth texture and publishes it,
 * with a projection matrix, as global shader values. It then moves each visible renderer onto its
 * own temporary layer and re-renders each material texture that has the chosen property. The first
 * texture seen for each material slot and property is kept in a RestoreContainer on the renderer,
 * and Dec is deactivated when all renderers are done.
 */
using UnityEngine;
using System.Collections.Generic;

namespace evteRio
{
    public partial class UVPaint : MonoBehaviour
    {

        /// <summary>
        /// Create the UVPaint FX. It paints the "Decal" texture into the textures of the renderers of the GameObject "TargetGameObject".
        /// </summary>
        /// <param name="TargetGameObject">GameObject whose renderers are painted.</param>
        /// <param name="SpotPosition">Vector3 position in space. You can use raycast for detect by example.</param>
        /// <param name="SpotRotation">Direction of the brush.</param>
        /// <param name="Decal">Texture to paint.</param>
        public static void Create(
            GameObject TargetGameObject,
            Vector3 SpotPosition,
            Quaternion SpotRotation,
            Texture2D Decal,
            params UVPaint_Options[] Options)
        {
            // Detect and SetOptions run before any of the static fields below are read; values
            // such as size, angle, alpha and property name come from those fields.
            Detect();
            SetOptions(Options);

            #region  < particless copy >

            Dec.gameObject.SetActive(true);
            Dec.transform.position = SpotPosition;
            Dec.transform.rotation = SpotRotation;

            // Moves the projector one unit back along its own forward axis, so the spot position
            // lies one unit in front of it rather than at its origin.
            Dec.transform.Translate(-Dec.transform.forward * 1f, Space.World);
            // Rolls around local Z by Angle_in_Degrees, turning the decal within its plane without
            // changing the projection direction.
            Dec.transform.Rotate(new Vector3(0, 0, Angle_in_Degrees));

            // With Decal_Size 0.5 the orthographic size is 5, so the projected area is 10 units
            // high; newcam copies this size so both cover the same region.
            float Size = 10f * Decal_Size;
            projector.orthographicSize = Size;
            projector.material = GetMaterial(is_TwoSided);

            if (projector.material.HasProperty("QUEUE"))
                projector.material.SetFloat("QUEUE", Normalized_Deep_Alpha);

            // Scales the field's alpha in place; for example, alpha 1 with Normalized_Alpha 0.5
            // gives 0.5 on the projector material.
            Decal_Color.a *= Normalized_Alpha;

            projector.material.color = Decal_Color;

            newcam.orthographicSize = projector.orthographicSize;

            // The quad is scaled to ten times the orthographic size, so a size of 5 gives a quad
            // scale of 50.
            Size *= 10;

            QuadTransform.gameObject.SetActive(true);
            QuadTransform.parent = Dec.transform;
            QuadTransform.localScale = new Vector3(Size, Size, 0.5f);

            // Parented to Dec at 0.1 along local Z, so the quad follows the projector's position
            // and rotation.
            QuadTransform.localPosition = new Vector3(0, 0, 0.1f);

            QuadTransform.localRotation = Quaternion.identity;

            // newcam's frustum planes are used below to skip renderers whose bounds fall outside
            // the projected region.
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(newcam);
            // LasLayer is lowered by Render_LAyer for each renderer painted, so each one in this
            // call gets a different temporary layer.
            int LasLayer = LasLayer_static;
            projector.gameObject.layer = MagiPixel_Render_Layer;

            var Renderers = TargetGameObject.GetComponentsInChildren<Renderer>();

            // Depth pass over all layers; the combined texMatrix, projection and view matrix maps
            // world positions into this depth texture for shaders that read the globals.
            newcam.cullingMask = -1;
            newcam.targetTexture = depth_Texture;

            newcam.Render();

            var mtx = texMatrix * newcam.projectionMatrix * newcam.worldToCameraMatrix;

            Shader.SetGlobalMatrix("_CustomProjectorMatrix", mtx);
            Shader.SetGlobalTexture("_CustomProjectorDepthTexture", depth_Texture);

            for (int renderer_i = 0; renderer_i < Renderers.Length; renderer_i++)
            {
                if (Renderers[renderer_i].GetComponent<IgnoreUVPaint>() != null)
                {
                    continue;
                }

                if (!GeometryUtility.TestPlanesAABB(planes, Renderers[renderer_i].bounds))
                {
                    continue;
                }

                // The renderer's layer is saved here and put back once its materials are painted.
                int last_layer = Renderers[renderer_i].gameObject.layer;
                LasLayer -= Render_LAyer;
                Renderers[renderer_i].gameObject.layer = LasLayer;

                // The projector ignores every layer but the temporary one, and the camera sees
                // only the render layer and that layer, so only this renderer takes the decal.
                projector.ignoreLayers = ~(1 << LasLayer);
                newcam.cullingMask = (1 << MagiPixel_Render_Layer) | (1 << LasLayer);

                Material[] sharedMats;
                // sharedMaterials changes reach every renderer using those materials; materials
                // gives this renderer its own instances.
                if (Edit_As_SharedMaterial) sharedMats = Renderers[renderer_i].sharedMaterials;
                else sharedMats = Renderers[renderer_i].materials;

                RestoreContainer restoreContainer;
                bool newContainer = false;

                // A container is added on the first paint, and newContainer then tells the code to
                // create one dictionary per material slot.
                if ((restoreContainer = Renderers[renderer_i].GetComponent<RestoreContainer>()) == null)
                {
                    restoreContainer = Renderers[renderer_i].gameObject.AddComponent<RestoreContainer>();
                    newContainer = true;
                }

                if (sharedMats.Length == 1)
                {
                    if (newContainer)
                    {
                        // The property key is entered with a null value so that the first original
                        // texture can be stored exactly once, below.
                        restoreContainer.Textures = new Texture[1];
                        var s = new Dictionary<string, Texture>();
                        s.Add(Shader_Property_Name, null);
                        restoreContainer.Texture_by_Property.Add(s);
                    }
                    else
                    if (!restoreContainer.Texture_by_Property[0].ContainsKey(Shader_Property_Name))
                        restoreContainer.Texture_by_Property[0].Add(Shader_Property_Name, null);

                    if (sharedMats[0].HasProperty(Shader_Property_Name))
                    {
                        Shader s = sharedMats[0].shader;

                        Texture originalTexture = sharedMats[0].GetTexture(Shader_Property_Name);

                        // The shader is swapped for EmptyShader while rendering and set back from
                        // s after the copy is made.
                        sharedMats[0].shader = EmptyShader;

                        // A material without a texture gets a 1×1 texture, so the painted copy is
                        // then also 1×1.
                        if (!originalTexture)
                        {
                            originalTexture = new Texture2D(1, 1);
                            sharedMats[0].SetTexture(Shader_Property_Name, originalTexture);
                        }

                        // Only a null entry is filled, so later paints keep the first recorded
                        // texture.
                        if (restoreContainer.Texture_by_Property[0].ContainsKey(Shader_Property_Name) &&
                            restoreContainer.Texture_by_Property[0][Shader_Property_Name] == null)
                            restoreContainer.Texture_by_Property[0][Shader_Property_Name] = originalTexture;

                        // A half-float copy the size of the source receives the painted result and
                        // becomes the material's new texture.
                        RenderTexture textureCopy = RenderTexture.GetTemporary(
                            originalTexture.width, originalTexture.height, 0, RenderTextureFormat.ARGBHalf
                        );
                        textureCopy.name = "UVPaint_RenderTexture";
                        textureCopy.wrapMode = TextureWrapMode.Repeat;

                        // The quad shows the current texture, the projector draws the decal over
                        // it, and newcam renders both into textureCopy.
                        QuadRenderer.material.mainTexture = originalTexture;
                        projector.material.SetTexture("_ShadowTex", Decal);

                        newcam.targetTexture = textureCopy;
                        newcam.Render();

                        // Textures with these names are dropped once their content has been
                        // copied, so repeated paints do not keep every intermediate texture.
                        if (originalTexture.name.Equals("UVPaint_RenderTexture") ||
                            originalTexture.name.Equals("UVPaint_Texture"))
                            Destroy(originalTexture);

                        sharedMats[0].SetTexture(Shader_Property_Name, textureCopy);
                        sharedMats[0].shader = s;

                        // Shader_Propeties gathers each property name that has been painted.
                        if (!Shader_Propeties.Contains(Shader_Property_Name)) { Shader_Propeties.Add(Shader_Property_Name); }
                    }
                }
                else
                {
                    if (newContainer)
                    {
                        restoreContainer.Textures = new Texture[sharedMats.Length];
                        for (int i = 0; i < sharedMats.Length; i++)
                        {
                            var s = new Dictionary<string, Texture>();
                            s.Add(Shader_Property_Name, null);
                            restoreContainer.Texture_by_Property.Add(s);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < sharedMats.Length; i++)
                            if (!restoreContainer.Texture_by_Property[i].ContainsKey(Shader_Property_Name))
                                restoreContainer.Texture_by_Property[i].Add(Shader_Property_Name, null);
                    }

                    // Original shaders are saved so that every slot can be reset after each slot
                    // is painted.
                    var originalShaders = new List<Shader>();
                    for (int i = 0; i < sharedMats.Length; i++)
                        originalShaders.Add(sharedMats[i].shader);

                    for (int mtl_ind = 0; mtl_ind < sharedMats.Length; mtl_ind++)
                    {
                        if (!sharedMats[mtl_ind].HasProperty(Shader_Property_Name))
                            continue;

                        Texture originalTexture = sharedMats[mtl_ind].GetTexture(Shader_Property_Name);
                        Shader s = sharedMats[mtl_ind].shader;

                        sharedMats[mtl_ind].shader = EmptyShader;

                        // Other slots get IgnoreProjector, so only the slot being painted takes
                        // the decal; slots holding the same material are compared by reference and
                        // keep EmptyShader.
                        for (int i = 0; i < sharedMats.Length; i++)
                        {
                            if (sharedMats[i] != sharedMats[mtl_ind])
                                sharedMats[i].shader = IgnoreProjector;
                        }

                        if (!originalTexture)
                        {
                            originalTexture = new Texture2D(1, 1);
                            sharedMats[mtl_ind].SetTexture(Shader_Property_Name, originalTexture);
                        }

                        if (restoreContainer.Texture_by_Property[mtl_ind].ContainsKey(Shader_Property_Name) &&
                            restoreContainer.Texture_by_Property[mtl_ind][Shader_Property_Name] == null)
                            restoreContainer.Texture_by_Property[mtl_ind][Shader_Property_Name] = originalTexture;

                        RenderTexture textureCopy = RenderTexture.GetTemporary(
                            originalTexture.width, originalTexture.height, 0, RenderTextureFormat.ARGBHalf
                        );
                        textureCopy.name = "UVPaint_RenderTexture";
                        textureCopy.wrapMode = TextureWrapMode.Repeat;

                        QuadRenderer.material.mainTexture = originalTexture;
                        projector.material.SetTexture("_ShadowTex", Decal);

                        newcam.targetTexture = textureCopy;
                        newcam.Render();

                        if (originalTexture.name.Equals("UVPaint_RenderTexture") ||
                            originalTexture.name.Equals("UVPaint_Texture"))
                            Destroy(originalTexture);

                        sharedMats[mtl_ind].SetTexture(Shader_Property_Name, textureCopy);
                        sharedMats[mtl_ind].shader = s;

                        // Restores every slot's shader, including those set to IgnoreProjector
                        // above.
                        for (int i = 0; i < sharedMats.Length; i++)
                            sharedMats[i].shader = originalShaders[i];

                        if (!Shader_Propeties.Contains(Shader_Property_Name))
                        {
                            Shader_Propeties.Add(Shader_Property_Name);
                        }
                    }
                }

                // Disabled so the camera renders only through the explicit Render calls.
                newcam.enabled = false;

                Renderers[renderer_i].gameObject.layer = last_layer;
            }

            // Clears the references to the last texture, material and target before hiding the
            // projector object.
            QuadRenderer.material.mainTexture = null;
            projector.material = null;
            newcam.targetTexture = null;
            Dec.gameObject.SetActive(false);

            #endregion
        }

    }
}
