/*
 * Paints a decal texture into the main textures of a target's renderers and keeps the shared state
 * that painting uses in static fields. SetOptions copies the first options entry into those
 * fields. Brush calls Detect and Init, then places the Dec transform at the spot. For each
 * renderer inside the frustum, it renders every material slot through newcam into a temporary
 * render texture. That texture then replaces the slot's main texture.
 */
using UnityEngine;

using System.Collections.Generic;

namespace evteRio {
    public partial class UVPaint : MonoBehaviour {
        /// <summary>
        /// These fields are static, so every UVPaint instance and every call shares one projector,
        /// one camera and one set of option values.
        /// </summary>
        static Shader ProjectionShader;
        static Shader PCTwoSides;
        static Shader PCRestore;
        static Material WorkMaterial;
        static Texture2D emptyTexture;
        static Renderer QuadRenderer;
        static Transform QuadTransform;
        static Shader EmptyShader;
        static Shader IgnoreProjector;
        static Projector projector;
        static Camera newcam;
        static Transform Dec;
        static GameObject fix;
        static List<string> Shader_Propeties;
        static RenderTexture depth_Texture;
        static Matrix4x4 texMatrix;
        static Texture2D UnwrapTexture;
        static float rnd;
        static UVPaint_Options option;
        static float Decal_Size;
        static bool is_TwoSided;
        static float Angle_in_Degrees;	
        static Color Decal_Color;
        static float Normalized_Alpha;
        static string Shader_Property_Name;
        static bool Edit_As_SharedMaterial;
        static float Normalized_Deep_Alpha;
        static bool ColorStarted;
        static bool AlphaStarted;        
        internal static List<Texture> UnusedTextures = new List<Texture>();
        static System.Func<float, float, float> SlotHolder109 = Random.Range;
        static System.Func<float> SlotHolder012 = () => Time.time;
        static System.Action SlotHolder075 = Init;
        const int LasLayer_static = 32;
        const int Render_LAyer = 1;
        const int MagiPixel_Render_Layer = 8;

        /// <summary>
        /// Only the first element is used and any others are ignored. An empty array falls back to
        /// a default UVPaint_Options, and a null array throws when Length is read.
        /// </summary>
        static void SetOptions(UVPaint_Options[] Options)
        {
            option = Options.Length > 0 ? Options[0] : new UVPaint_Options();
            Decal_Size = option.Decal_Size;
            is_TwoSided = option.is_TwoSided;
            Angle_in_Degrees = option.Angle_in_Degrees;
            Decal_Color = option.Decal_Color;
            Normalized_Alpha = option.Normalized_Alpha;
            Shader_Property_Name = option.Shader_Property_Name;
            Edit_As_SharedMaterial = option.Edit_As_SharedMaterial;
            Normalized_Deep_Alpha = option.Normalized_Deep_Alpha;
        }

		#pragma warning disable
        /// <summary>
        /// The error flag is true, so any call to Brush fails to compile.
        /// </summary>
        [System.Obsolete ("This Constructor has been deprecated. Use UVPaint.Create (GameObject TargetGameObject,Vector3 SpotPosition,Quaternion SpotRotation,Texture2D Decal, UVPaint Options[] ", true)]
        public static void Brush (GameObject TargetGameObject, Vector3 SpotPosition, Quaternion SpotRotation, Texture2D Decal,float Size, Color DecalColor) {
			Detect();
			Init();
            Dec.gameObject.SetActive(true);
            Dec.position = SpotPosition;
            Dec.rotation = SpotRotation;
			// Size 0.5 gives an orthographic size of 2, which is half the projected height.
			projector.orthographicSize = 4*Size;
			projector.material = GetMaterial(false);
            projector.material.color = DecalColor;
            projector.ignoreLayers = ~(700);
            // The camera takes the projector's aspect so that the frustum planes below match the
            // area the projector covers.
            newcam.aspect = projector.aspectRatio;
            newcam.cullingMask = 1018;
            // The planes are computed once and reused to skip renderers whose bounds lie fully
            // outside the view.
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes (newcam);
            int LayerMask = 31;
            Renderer[] Targets = TargetGameObject.GetComponentsInChildren<Renderer>();
            projector.gameObject.layer = LayerMask;
            for (int i = 0; i < Targets.Length; i++)
            {
                bool TargetHasIgnoreComponent = Targets[i].GetComponent<IgnoreUVPaint>() != null;
                if (!(TargetHasIgnoreComponent))
                {
                    bool TargetIsOutOfProjectorZone = !GeometryUtility.TestPlanesAABB(planes, Targets[i].bounds);
                    if (!TargetIsOutOfProjectorZone)
                    {
                        // The renderer's own layer is saved here and put back at the end of its
                        // pass.
                        int RestorelayerMaskValue = Targets[i].gameObject.layer;
                        LayerMask -= 0;
                        Targets[i].gameObject.layer = LayerMask;
                        // Masking with 31 keeps the shift count between 0 and 31.
                        projector.ignoreLayers = ~(31 << (LayerMask & 31));
                        newcam.cullingMask = 2 | (32 << (LayerMask & 31));
                        bool restore = false;
						
                        RestoreContainer RestoreComp;
						// A RestoreContainer is added only the first time a renderer is painted.
						// Only then does restore become true, so original textures are recorded
						// once and never overwritten by later paint results.
						bool HasRLComp = (RestoreComp = Targets[i].GetComponent<RestoreContainer>()) != null;
						if (!(HasRLComp)) {
                            RestoreComp = Targets[i].gameObject.AddComponent<RestoreContainer>();
							restore = true;
						}	
						if((restore)) RestoreComp.Textures = new Texture[Targets[i].sharedMaterials.Length];
						
						// Each slot's shader is saved so that all of them can be put back after
						// each slot's render.
						List<Shader> Shaders = new List<Shader>();
						for (int s = 0; s < Targets[i].sharedMaterials.Length; s++)
                        {
						    Shaders.Add(Targets[i].sharedMaterials[s].shader);
						}

                        for(int j=0;j<Targets[i].sharedMaterials.Length;j++) {
                            Shader bufferShader = Targets[i].sharedMaterials[j].shader;
                            // The current slot gets EmptyShader and every other slot gets
                            // IgnoreProjector, so only one slot's surface is painted per render.
                            // Slots that hold this same material keep EmptyShader.
                            Targets[i].sharedMaterials[j].shader = EmptyShader;
                            for(int x=0;x<Targets[i].sharedMaterials.Length;x++) {
                                if(Targets[i].sharedMaterials[x]==Targets[i].sharedMaterials[j]) continue;
                                else Targets[i].sharedMaterials[x].shader = IgnoreProjector;
                            }
                            // A missing main texture becomes a blank 512x512 texture, so the
                            // render texture below has a size to copy.
                            if(!Targets[i].sharedMaterials[j].mainTexture) Targets[i].sharedMaterials[j].mainTexture = new Texture2D (512, 512);
                            if(restore) RestoreComp.Textures[j] = Targets[i].sharedMaterials[j].mainTexture;
                            RenderTexture extRT = RenderTexture.GetTemporary (Targets[i].sharedMaterials[j].mainTexture.width, Targets[i].sharedMaterials[j].mainTexture.height,16,RenderTextureFormat.ARGB32);
                            extRT.wrapMode = TextureWrapMode.Repeat;
                            extRT.name = "_BumpSpecMapAndReflectionTex";
                            projector.material.mainTexture = Targets[i].sharedMaterials[j].mainTexture;
                            // The decal goes into the property named by Shader_Property_Name,
                            // which SetOptions last set.
                            projector.material.SetTexture (Shader_Property_Name, Decal);
                            newcam.targetTexture = extRT;
							newcam.Render();
                            if(Targets[i].sharedMaterials[j].mainTexture.name == "_BumpSpecMapAndReflectionTex" || Targets[i].sharedMaterials[j].mainTexture.name == "_BumpMap") Destroy(Targets[i].sharedMaterials[j].mainTexture);
                            // This is a shared material, so every renderer using it shows the new
                            // texture.
                            Targets[i].sharedMaterials[j].mainTexture = extRT;
                            Targets[i].sharedMaterials[j].shader = bufferShader;
                            for (int x=0; x<Targets[i].sharedMaterials.Length; x++)
                            {
                                Targets[i].sharedMaterials[x].shader = Shaders[x];
                            }
                        }

                        Targets[i].gameObject.layer = RestorelayerMaskValue;
                    }
                }
            }
			
			// The material and target are cleared and Dec is hidden, so the next call starts with
			// nothing left over.
			projector.material = null;
			newcam.targetTexture = null;
            Dec.gameObject.SetActive(false);
        }
#pragma warning restore		
    }
}
