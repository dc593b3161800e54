/*
 * Detect builds the shared static painting setup the first time it runs. It creates a quad
 * renderer, adds a projector and a camera to a scene object it finds by name, allocates a depth
 * render texture, fills a texture matrix, and builds one work material from the shaders held by a
 * prefab's ShadeCont. Later calls only re-bind the global unwrap texture. GetMaterial and
 * GetMaterialRestore need Detect to have run first, because they reuse that one material and only
 * swap its shader.
 */
using System.Collections.Generic;

using UnityEngine;

using App;


namespace evteRio {
	public partial class UVPaint : MonoBehaviour {

		private static void Detect() {
// WorkMaterial is assigned only at the end of this block, so it marks the setup as done. If any
// step throws before then, the next call reruns everything and creates another quad.
if(WorkMaterial == null){
rnd = SlotHolder109.Invoke(ConstantProvider.GetFloat(616), ConstantProvider.GetFloat(620)) + SlotHolder012.Invoke();
Shader_Propeties = new List<string>();
QuadRenderer = GameObject.CreatePrimitive((PrimitiveType)ConstantProvider.GetInt(624)).GetComponent<Renderer>();
QuadRenderer.gameObject.name = StringTable.Get(86);

			QuadRenderer.sharedMaterial = Resources.Load(StringTable.Get(129)) as Material;
QuadTransform = QuadRenderer.GetComponent<Transform>();
// CreatePrimitive gives the quad a collider, which this removes. Destroy takes effect at the end
// of the frame.
GameObject.Destroy(QuadTransform.GetComponent<Collider>());

					QuadTransform.gameObject.AddComponent<IgnoreUVPaint>();
					// The statics outlive scene loads, so these objects are kept alive too.
					GameObject.DontDestroyOnLoad(QuadTransform);

					QuadTransform.gameObject.layer = ConstantProvider.GetInt(628);
					QuadTransform.gameObject.SetActive(ConstantProvider.GetInt(632) != 0);
EmptyShader = Resources.Load(StringTable.Get(146)) as Shader;
IgnoreProjector = Resources.Load(StringTable.Get(169)) as Shader;
// GameObject.Find sees only active objects, so this object must be active when Detect first runs.
Dec = GameObject.Find(StringTable.Get(176)).GetComponent<Transform>();
					Dec.gameObject.SetActive(ConstantProvider.GetInt(636) != 0);
GameObject.DontDestroyOnLoad(Dec);

depth_Texture = new RenderTexture(ConstantProvider.GetInt(640), ConstantProvider.GetInt(644), ConstantProvider.GetInt(648), (RenderTextureFormat)ConstantProvider.GetInt(652));
// A new Matrix4x4 is all zeros, so only the six entries set below are nonzero.
texMatrix = new Matrix4x4();
texMatrix[ConstantProvider.GetInt(656), ConstantProvider.GetInt(660)] = ConstantProvider.GetFloat(664);
texMatrix[ConstantProvider.GetInt(668), ConstantProvider.GetInt(672)] = ConstantProvider.GetFloat(676);
texMatrix[ConstantProvider.GetInt(680), ConstantProvider.GetInt(684)] = ConstantProvider.GetFloat(688);
texMatrix[ConstantProvider.GetInt(692), ConstantProvider.GetInt(696)] = ConstantProvider.GetFloat(700);
texMatrix[ConstantProvider.GetInt(704), ConstantProvider.GetInt(708)] = ConstantProvider.GetFloat(712);
texMatrix[ConstantProvider.GetInt(716), ConstantProvider.GetInt(720)] = ConstantProvider.GetFloat(724);

UnwrapTexture = Resources.Load(StringTable.Get(219)) as Texture2D;
GameObject.DontDestroyOnLoad(UnwrapTexture);
Shader.SetGlobalTexture(StringTable.Get(224), UnwrapTexture);

projector = Dec.gameObject.AddComponent<Projector>();
projector.orthographic = ConstantProvider.GetInt(728) != 0;
					projector.orthographicSize = ConstantProvider.GetFloat(732);

newcam = Dec.gameObject.AddComponent<Camera>();
newcam.aspect = ConstantProvider.GetFloat(736);
					newcam.orthographic = ConstantProvider.GetInt(740) != 0;
					newcam.clearFlags = (CameraClearFlags)ConstantProvider.GetInt(744);
					Dec.gameObject.SetActive(ConstantProvider.GetInt(748) != 0);

var go = Resources.Load(StringTable.Get(247)) as GameObject;
var shco = go.GetComponent<ShadeCont>();
							ProjectionShader = shco.PC;
							PCTwoSides = shco.PCTwoSides;
							PCRestore = shco.RestorePC;
							WorkMaterial = new Material(ProjectionShader);
}
else{
				Shader.SetGlobalTexture(StringTable.Get(224), UnwrapTexture);}
// This runs on every call, including the first.
SlotHolder075.Invoke();
		}
										/// <summary>
										/// Every caller gets the same instance, so changing the
										/// shader here also changes any material returned earlier.
										/// </summary>
										private static Material GetMaterial(bool TwoSides) {
											if (TwoSides)
												WorkMaterial.shader = PCTwoSides;
											else
												WorkMaterial.shader = ProjectionShader;
											return WorkMaterial;
										}

										private static Material GetMaterialRestore() {
											WorkMaterial.shader = PCRestore;
											return WorkMaterial;
										}
								}
}
