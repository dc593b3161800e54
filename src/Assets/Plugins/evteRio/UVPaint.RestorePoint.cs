/*
 * Snapshots and restores the painted texture on each renderer under a target that carries a
 * RestoreContainer. SaveStateForRestore reads the texture bound to Shader_Property_Name on each
 * material. It stores that texture in the container's Texture_by_Property slot under the name
 * "UV_LINES", first copying it into a Texture2D when it is the paint render texture. FullRestore
 * binds those stored textures back onto the materials. Both methods start with SetOptions before
 * reading Edit_As_SharedMaterial and Shader_Property_Name. Replaced textures are queued in
 * UnusedTextures and passed to PaintManager.DestroyUnusedTextures at the end of each call.
 */
using UnityEngine;
using System;

namespace evteRio
{
    public partial class UVPaint : MonoBehaviour
    {
        /// <summary>
        /// Saves the current state of paintable UV in the target object for later restoration (via FullRestore).
        /// </summary>
        public static void SaveStateForRestore(GameObject TargetGameObject, params UVPaint_Options[] Options)
        {
            SetOptions(Options);
            RestoreContainer[] RestoreContainers = TargetGameObject.GetComponentsInChildren<RestoreContainer>();
            for (int rendererIndex = 0; rendererIndex < RestoreContainers.Length; rendererIndex++)
            {
                Renderer rend = RestoreContainers[rendererIndex].GetComponent<Renderer>();
                Material[] mats;
                // Edit_As_SharedMaterial chooses between the shared materials and the renderer's
                // own instances, so the textures read come from the set being edited.
                if (Edit_As_SharedMaterial == false)
                    mats = rend.sharedMaterials;
                else
                    mats = rend.materials;
                for (int i = 0; i < mats.Length; i++)
                {
                    // Slots with no entry, or a null entry, for this property are skipped;
                    // indexing Texture_by_Property by i requires at least as many entries as the
                    // renderer has materials.
                    if (RestoreContainers[rendererIndex].Texture_by_Property[i].ContainsKey(Shader_Property_Name) == false ||
                        RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name] == null)
                    {
                        continue;
                    }
                    Texture tex = mats[i].GetTexture(Shader_Property_Name);
                    if (string.Equals(tex.name, "UVPaint_RenderTexture"))
                    {
                        // ReadPixels copies from RenderTexture.active into a new Texture2D of the
                        // same size, and Apply uploads the copied pixels.
                        RenderTexture.active = tex as RenderTexture;
                        Texture2D newTex = new Texture2D(tex.width, tex.height);
                        newTex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
                        newTex.Apply();
                        newTex.name = "UV_LINES";
                        // A previous snapshot already named UV_LINES is queued for destruction
                        // before it is overwritten, so repeated saves drop the old copy.
                        if (string.Equals(RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name].name, "UV_LINES"))
                        {
                            UnusedTextures.Add(RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name]);
                        }
                        RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name] = newTex;
                    }
                    else if (string.Equals(tex.name, MOD.id))
                    {
                        // A texture named MOD.id is stored by reference rather than copied, and
                        // renaming it to UV_LINES marks it as a snapshot.
                        tex.name = "UV_LINES";
                        if (string.Equals(RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name].name, "UV_LINES"))
                        {
                            UnusedTextures.Add(RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name]);
                        }
                        RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name] = tex;
                    }
                }
            }
            PaintManager.DestroyUnusedTextures();
        }

        /// <summary>
        /// Restores the target object to a previously saved state (SaveStateForRestore).
        /// </summary>
        public static void FullRestore(GameObject TargetGameObject, params UVPaint_Options[] Options)
        {
            SetOptions(Options);
            RestoreContainer[] RestoreContainers = TargetGameObject.GetComponentsInChildren<RestoreContainer>();
            for (int rendererIndex = 0; rendererIndex < RestoreContainers.Length; rendererIndex++)
            {
                Renderer rend = RestoreContainers[rendererIndex].GetComponent<Renderer>();
                Material[] mats;
                if (Edit_As_SharedMaterial == false)
                    mats = rend.sharedMaterials;
                else
                    mats = rend.materials;
                for (int i = 0; i < mats.Length; i++)
                {
                    if (RestoreContainers[rendererIndex].Texture_by_Property[i].ContainsKey(Shader_Property_Name) == false ||
                        RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name] == null)
                    {
                        continue;
                    }
                    Texture tex = mats[i].GetTexture(Shader_Property_Name);
                    // A material still showing a UV_LINES texture already holds the saved state,
                    // so that slot is left unchanged.
                    if (string.Equals(tex.name, "UV_LINES"))
                    {
                        continue;
                    }
                    // The texture being replaced is queued for destruction unless its name is
                    // "UVPaint_RenderTexture" or MOD.id.
                    if (tex.name != "UVPaint_RenderTexture" &&
                        tex.name != MOD.id) UnusedTextures.Add(tex);
                    Texture RestoreTexture = RestoreContainers[rendererIndex].Texture_by_Property[i][Shader_Property_Name];
                    mats[i].SetTexture(Shader_Property_Name, RestoreTexture);
                }
            }
            // Queued textures are destroyed only after every renderer has been processed.
            PaintManager.DestroyUnusedTextures();
        }
    }
}
