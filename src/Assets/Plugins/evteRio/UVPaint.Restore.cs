/*
 * Restores painted areas of a target object's textures by projecting, from a given spot and
 * rotation, a restore material that is fed the decal, the texture saved in each renderer's
 * RestoreContainer and the current texture. After Detect and SetOptions set up the shared static
 * objects, it places the decal transform and quad and renders a depth texture once. Each renderer
 * inside the camera frustum is then moved to its own layer, and the camera renders it into a
 * temporary render texture that replaces the material's texture.
 */
using UnityEngine;
using System.Collections.Generic;

namespace evteRio
{
	public partial class UVPaint:MonoBehaviour
	{
		public static void Restore(GameObject TargetGameObject,Vector3 SpotPosition,Quaternion SpotRotation,Texture2D Decal,params UVPaint_Options[] Options)
		{
			Detect();
			SetOptions(Options);
			Dec.gameObject.SetActive(true);
			Dec.position=SpotPosition;
			Dec.rotation=SpotRotation;
			// Pulls the origin back 0.01 units along its forward axis so a surface lying exactly
			// at SpotPosition is still in front of the projector.
			Dec.Translate(-Dec.forward*0.01f,Space.World);
			RenderTexture tmp;
			Plane[] Bs;
			int Layr;
			// Orthographic size is a half-height, so the projector gets half of Decal_Size and the
			// quad the full size; Decal_Size 2 gives 1 and a 2x2 quad.
			float decsize=0.5f*Decal_Size;
			projector.orthographicSize=decsize;
			decsize*=2f;
			QuadTransform.gameObject.SetActive(true);
			QuadTransform.parent=Dec;
			QuadTransform.localScale=new Vector3(decsize,decsize,1);
			QuadTransform.eulerAngles=new Vector3(0,0,0);
			QuadTransform.rotation=new Quaternion();
			RestoreContainer container;
			Renderer[] renderers;
			Matrix4x4 _mtr;
			Material[] mtrs;
			int oldLayer,Q;
			Shader tshd;
			Texture tex;
			List<Shader> Sd;
			projector.material=GetMaterialRestore();
			if(projector.material.HasProperty("DEEP_ALPHA_PROPERTY"))projector.material.SetFloat("DEEP_ALPHA_PROPERTY",Normalized_Deep_Alpha);
			// Only alpha carries information: for example, 0.8 times a Normalized_Alpha of 0.5
			// gives 0.4.
			projector.material.color=new Color(1,1,1,Decal_Color.a*Normalized_Alpha);
			newcam.orthographicSize=projector.orthographicSize;
			container=null;
			// Taken after newcam's size matches the projector, so renderers whose bounds lie
			// outside the decal area are skipped.
			Bs=GeometryUtility.CalculateFrustumPlanes(newcam);
			Layr=LasLayer_static;
			projector.gameObject.layer=30;
			renderers=TargetGameObject.GetComponentsInChildren<Renderer>();
			// Renders every layer into depth_Texture first; the global matrix and texture below
			// are set for the shaders used in the per-renderer passes.
			newcam.cullingMask=-1;
			newcam.targetTexture=depth_Texture;
			newcam.Render();
			_mtr=texMatrix*newcam.projectionMatrix*newcam.worldToCameraMatrix;
			Shader.SetGlobalMatrix("_ProjectorToCameraMatrix", _mtr);
			Shader.SetGlobalTexture("evteRio_UV_Depth_Texture", depth_Texture);
			mtrs=null;
			for(Q=0;Q<renderers.Length;Q++)
			{

				if(!renderers[Q].GetComponent<IgnoreUVPaint>())
					if(GeometryUtility.TestPlanesAABB(Bs,renderers[Q].bounds))
					{
						container=renderers[Q].GetComponent<RestoreContainer>();
						oldLayer=renderers[Q].gameObject.layer;
						// Each hit renderer gets a layer Render_LAyer lower than the previous one;
						// the &31 keeps the bit shift within 0 to 31.
						Layr-=Render_LAyer;
						renderers[Q].gameObject.layer=Layr;
						projector.ignoreLayers=~(1<<(Layr&31));
						// The camera sees only layer 30, the projector's layer, and this
						// renderer's layer; the projector ignores every other layer.
						newcam.cullingMask=1<<30|1<<((Layr)&31);
						// Shared materials change the texture for every object using them, while
						// instance materials affect only this renderer.
						if(!Edit_As_SharedMaterial)mtrs=renderers[Q].materials;else mtrs=renderers[Q].sharedMaterials;
						if(container!=null)
						{
							if(mtrs.Length==1)
							{
								// Only materials with a stored, non-null texture for
								// Shader_Property_Name are restored.
								if(container.Texture_by_Property[0].ContainsKey(Shader_Property_Name)&&container.Texture_by_Property[0][Shader_Property_Name]!=null)
								{
									tshd=mtrs[0].shader ;
									mtrs[0].shader=EmptyShader;
									tex=mtrs[0].GetTexture(Shader_Property_Name);
									tmp=RenderTexture.GetTemporary(tex.width,tex.height, 0, RenderTextureFormat.ARGB32);
									tmp.name="UVPaint_RenderTexture";
									tmp.wrapMode=TextureWrapMode.Clamp;
									QuadRenderer.material.mainTexture=tex;
									projector.material.SetTexture("_DecalMap", Decal);
									projector.material.SetTexture("_MainMap", container.Texture_by_Property[0][Shader_Property_Name]);
									projector.material.SetTexture("_ShaderMap",tex);
									newcam.targetTexture=tmp;
									newcam.Render();
									// Only a texture with one of these names is destroyed once it
									// has been replaced.
									if(tex.name=="UVPaint_RenderTexture"||tex.name=="UVPaint_Texture")DestroyImmediate(tex);
									mtrs[0].SetTexture(Shader_Property_Name,tmp);
									mtrs[0].shader=tshd;
								}
							}
							else
							{
								Sd=new List<Shader>();
								for(int i=0;i<mtrs.Length;i++)
								{Sd.Add(mtrs[i].shader);}
								for(int matIndex=0;matIndex<mtrs.Length;matIndex++)
								{
									if(container.Texture_by_Property[matIndex].ContainsKey(Shader_Property_Name)&&container.Texture_by_Property[matIndex][Shader_Property_Name]!=null)
									{
										tshd=mtrs[matIndex].shader ;
										mtrs[matIndex].shader=EmptyShader;
										tex=mtrs[matIndex].GetTexture(Shader_Property_Name);
										// Switches the other materials to IgnoreProjector so that
										// this pass writes only the current material index.
										for(int i=0;i<mtrs.Length;i++)
										{
											if(mtrs[i] !=mtrs[matIndex])
											{
												mtrs[i].shader=IgnoreProjector;
											}
										}
										tmp=RenderTexture.GetTemporary(tex.width,tex.height, 0, RenderTextureFormat.ARGB32);
										tmp.name="UVPaint_RenderTexture";
										tmp.wrapMode=TextureWrapMode.Clamp;
										QuadRenderer.material.mainTexture=tex;
										projector.material.SetTexture("_DecalMap", Decal);
										projector.material.SetTexture("_MainMap", container.Texture_by_Property[matIndex][Shader_Property_Name]);
										projector.material.SetTexture("_ShaderMap",tex);
										newcam.targetTexture=tmp;
										newcam.Render();
										if(tex.name=="UVPaint_RenderTexture"||tex.name=="UVPaint_Texture")DestroyImmediate(tex);
										mtrs[matIndex].SetTexture(Shader_Property_Name,tmp);
										mtrs[matIndex].shader=tshd;
									}
									// Puts back every shader saved in Sd, including those switched
									// to IgnoreProjector, before the next material index.
									for(int i=0;i<mtrs.Length;i++)
									{
										mtrs[i].shader=Sd[i];
									}
								}
							}
						}
						newcam.enabled=false;
						
						// The temporary layer is dropped only after the render, keeping other
						// objects out of the pass.
						renderers[Q].gameObject.layer=oldLayer;
					}
			}
			QuadRenderer.material.mainTexture=null;
			newcam.targetTexture=null;
			Dec.gameObject.SetActive(false);
		}
	}
}
