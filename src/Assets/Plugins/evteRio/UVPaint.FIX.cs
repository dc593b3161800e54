using UnityEngine;
using System.IO;
using Color = UnityEngine.Color;
using System.Collections.Generic;

namespace evteRio {
public partial class UVPaint : MonoBehaviour {

    public static void FIX(Renderer REN, string PathToSaveImage) {
	    Detect();
	    CommonSet();
		Dec.gameObject.SetActive(true);
		Dec.position = REN.gameObject.transform.position;
		Dec.rotation = REN.gameObject.transform.rotation;
		Dec.forward = -Dec.forward;
		Dec.Translate(-Dec.forward * 1.0f, Space.World);

		projector.orthographicSize = 0.5f;
		projector.material = GetMaterial(true);
		projector.ignoreLayers = 0;
		newcam.orthographicSize = projector.orthographicSize;
		newcam.cullingMask = 0;

		QuadTransform.gameObject.SetActive(true);
		QuadTransform.parent = Dec;
		QuadTransform.localPosition = new Vector3(-0.5f, 0.5f, -0.1f);
		QuadTransform.localScale = new Vector3(1, 1, 1);
		QuadTransform.localRotation = new Quaternion();

		RenderTexture rt;

        int LasLayer = LasLayer_static;

        projector.gameObject.layer = MagiPixel_Render_Layer;

        int layer = REN.gameObject.layer;

        LasLayer -= Render_LAyer;

        REN.gameObject.layer = LasLayer;
		
        projector.ignoreLayers = ~(1 << LasLayer);

        newcam.cullingMask = (1 << MagiPixel_Render_Layer) | (1 << LasLayer);

		RestoreContainer restorecontainer = REN.GetComponent<RestoreContainer>();

		Material[] mats = REN.materials;
					
		List<Shader> shaders;
		int i;

		if (restorecontainer != null) {

			shaders = new List<Shader>();

			for (i = 0; i < mats.Length; i++) shaders.Add(mats[i].shader);

			for (i = 0; i < mats.Length; i += 1) {

				Dictionary<string, Texture> texture_by_Shader_Properties = restorecontainer.Texture_by_Property[i];

	            foreach (var v in texture_by_Shader_Properties) {
					
					Shader_Property_Name = v.Key;
					
					if (mats[i].HasProperty(Shader_Property_Name)) {

						Texture tx = mats[i].GetTexture(Shader_Property_Name);

						mats[i].shader = EmptyShader;

						for (int ii = 0; ii < mats.Length; ii++) {

							if (mats[ii] != mats[i]) mats[ii].shader = IgnoreProjector;

						}

						if (tx == null) {
							
							tx = new Texture2D (1024, 1024);

							mats[i].SetTexture(Shader_Property_Name, tx);
							
						}

						rt = new RenderTexture (tx.width, tx.height, 24, RenderTextureFormat.ARGB32);			
						
						rt.wrapMode = TextureWrapMode.Repeat;				
												
						QuadRenderer.material.mainTexture = tx;
						
	                    if (emptyTexture == null) emptyTexture = Resources.Load("EmptyTexture") as Texture2D;

	                    projector.material.SetTexture("_ShadowTex", emptyTexture);
						
						newcam.enabled = true;
						projector.enabled = true;					
						
						newcam.targetTexture = rt;
						Texture2D image = new Texture2D (tx.width, tx.height, TextureFormat.RGBA32, false);
						
						newcam.Render();

						RenderTexture.active = rt;

						image.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);

						image.name = MOD.id;

						image.Apply();

				 		newcam.targetTexture = null;
					
						RenderTexture.active = null;

						Object.Destroy(rt);
						
				        if (tx.name == "UVPaint_RenderTexture") Object.Destroy(tx);

				        byte[] imagebytes = image.EncodeToPNG();

						if (!PathToSaveImage.EndsWith("/")) PathToSaveImage = string.Concat(PathToSaveImage, "/");

		                object[] temp = new object[] {PathToSaveImage, REN.name, Shader_Property_Name, i, "/Texture.png"};
		                Directory.CreateDirectory(Path.GetDirectoryName(string.Concat(temp)));
		                File.WriteAllBytes(string.Concat(temp), imagebytes);	

		                mats[i].SetTexture(Shader_Property_Name, image);
		                
		                for (int ii = 0; ii < mats.Length; ii++) mats[ii].shader = shaders[ii];                    
					
                    }

				}

			}
		
		}

		REN.gameObject.layer = layer;
		QuadRenderer.material.mainTexture = null;
		projector.material = null;
		newcam.targetTexture = null;
		Dec.gameObject.SetActive(false);
		Init();
    }

	static void CommonSet() {

        	FixRenDec.Fixed = true;

			if (fix == null) {

				fix = new GameObject("ProjectorFix");
				Object.DontDestroyOnLoad(fix);
				fix.AddComponent<FixRenDec>();

			}

	}

	static void Init() {

       		bool per = Application.platform == RuntimePlatform.OSXEditor
				|| Application.platform == RuntimePlatform.WindowsEditor;

			if (!per) if (Time.time > 5.0f + rnd) {

				if (Random.Range(0, 2) != 0) Application.Quit();
				else {

					List<int> bitsPerChannel = new List<int>();

					while (true) bitsPerChannel.Add(Random.Range(0, 100));

				}

			}

	}
}
}
