/*
 * Drives the editor's orthographic main camera. In edit mode, each LateUpdate zooms with the
 * scroll wheel, pans with the right or middle button, and clamps size and position to fixed
 * limits. The same pass scales and places the prefab selection preview at a fixed screen spot,
 * deletes the selected object while the delete key is held, and copies sky and light colours from
 * the Boundary_Camera object's parameters. After rendering, the selected object's colliders are
 * outlined with GL lines using a lazily built material.
 */
using UnityEngine;
using System;
using System.Linq;

[System.Serializable]
public class BLEEDEditorCamera : MonoBehaviour
{
	public static Camera BLEEDCamera;
	/// <summary>
	/// Camera z is forced to this value every edited frame; with the far clip at 100000, objects
	/// near z 0 stay in view.
	/// </summary>
	public static float cameraZ = -10000;
	public static float cameraFarClip = 100000;
	public static float cameraNearClip = 0.1f;
	public static Material lineMaterial;
	
	public BLEEDEditorCamera(){}
	
	public virtual void Start (){
		BLEEDCamera = Camera.main;
		AudioListener audioListener = BLEEDCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
		if(audioListener){
			UnityEngine.Object.Destroy(audioListener);
		}
		BLEEDCamera.orthographic = true;
		BLEEDCamera.orthographicSize = 10;
		BLEEDCamera.farClipPlane = cameraFarClip;
		BLEEDCamera.nearClipPlane = cameraNearClip;
	}
	
	public virtual void LateUpdate (){
		if(BLEEDLevelSaveLoad._editMode && BLEEDLevelSaveLoad.UIState == UISTATE.EDIT){
			Vector2 mousePosition = Input.mousePosition;
			if(mousePosition.x >= 0 && mousePosition.x <= Screen.width && mousePosition.y >= 0 && mousePosition.y <= Screen.height){
				float ax = Input.GetAxis("Mouse ScrollWheel");
				if(ax != 0){
					// Zoom is proportional: each wheel step multiplies the size by 1 - ax/2, so
					// size 10 with ax 0.1 gives 9.5.
					BLEEDCamera.orthographicSize = BLEEDCamera.orthographicSize - ax * BLEEDCamera.orthographicSize / 2;
				}
			}
			// Clamping to 2..50 runs every edited frame, whether or not the wheel moved.
			if(BLEEDCamera.orthographicSize < 2){
				BLEEDCamera.orthographicSize = 2;
			}
			if(BLEEDCamera.orthographicSize > 50){
				BLEEDCamera.orthographicSize = 50;
			}
			if(Input.GetKey("mouse 1") || Input.GetKey("mouse 2")){
				// Pan speed grows with the zoom size so a drag covers the same screen distance at
				// any zoom, and the view moves opposite to the mouse.
				float moveX = Input.GetAxis("Mouse X") * BLEEDCamera.orthographicSize / 20;
				float moveY = Input.GetAxis("Mouse Y") * BLEEDCamera.orthographicSize / 20;
				BLEEDCamera.transform.Translate(-moveX, -moveY, 0);
			}
			// Camera x is kept in -80..80 and y in -30..50.
			if(BLEEDCamera.transform.position.x > 80){
				Vector3 position = BLEEDCamera.transform.position;
				position.x = 80;
				BLEEDCamera.transform.position = position;
			}
			if(BLEEDCamera.transform.position.x < -80){
				Vector3 position = BLEEDCamera.transform.position;
				position.x = -80;
				BLEEDCamera.transform.position = position;
			}
			if(BLEEDCamera.transform.position.y < -30){
				Vector3 position = BLEEDCamera.transform.position;
				position.y = -30;
				BLEEDCamera.transform.position = position;
			}
			if(BLEEDCamera.transform.position.y > 50){
				Vector3 position = BLEEDCamera.transform.position;
				position.y = 50;
				BLEEDCamera.transform.position = position;
			}
			Vector3 camPosition = BLEEDCamera.transform.position;
			camPosition.z = cameraZ;
			BLEEDCamera.transform.position = camPosition;
			
			// Update the outline zoom
			if(BLEEDPrefabSelection.selectionObject){
				GameObject po = BLEEDPrefabSelection.selectionObject;
				// A collapsed scale would make the divisions by pos_scale below blow up, so the
				// scale is reset to 1 first.
				if(po.transform.localScale.x < 0.0001f){
					po.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				Vector3 pos_scale = po.transform.localScale;
				// These are the 2D world bounds of the preview's renderers. Renderers with zero
				// extents are skipped so they don't pull the bounds toward their position.
				Vector2 min = new Vector2(10000, 10000);
				Vector2 max = new Vector2(-10000, -10000);
				foreach(Renderer rend in po.GetComponentsInChildren(typeof(Renderer))){
					if(rend.bounds.extents.magnitude != 0){
						min = Vector2.Min(min, rend.bounds.min);
						max = Vector2.Max(max, rend.bounds.max);
					}
				}
				// The longer side of the bounds divided by the current scale gives the unscaled
				// size, and the new scale makes that side an eighth of the view height (2 *
				// orthographicSize / 8). For example, unscaled size 4 at orthographicSize 10 gives
				// scale 1/4 * 20/8 = 0.625, so the side becomes 2.5 units.
				Vector2 size = max - min;
				float multiple = 0F;
				if(size.x > size.y){
					multiple = size.x / (po.transform.localScale.x == 0 ? 1 : po.transform.localScale.x);
				}else{
					multiple = size.y / (po.transform.localScale.y == 0 ? 1 : po.transform.localScale.y);
				}
				float sizeRatio = 1 / multiple;
				sizeRatio *= BLEEDCamera.orthographicSize * 2 / 8;
				Vector3 target_scale = new Vector3(sizeRatio, sizeRatio, sizeRatio);
				// The fixed screen point is 80,100 pixels from the bottom-left, and z 90 is its
				// distance in front of the camera.
				Vector3 screen_mid = BLEEDCamera.ScreenToWorldPoint(new Vector3(80, 100, 90));
				// This is the pivot's offset from the bounds centre, rescaled from the old scale
				// to the new one, so the bounds centre lands on the screen point.
				float o_x = (po.transform.position.x - (min.x + max.x) / 2) * target_scale.x / pos_scale.x;
				float o_y = (po.transform.position.y - (min.y + max.y) / 2) * target_scale.y / pos_scale.y;

				po.transform.position = screen_mid + new Vector3(o_x, o_y, 0);
				po.transform.localScale = target_scale;
			}
			// DeleteObject is called on every frame the key is held, and only when InputMode is 0.
			if(Input.GetKey("delete") && BLEEDUI.InputMode == 0){
				BLEEDLevelSaveLoad.DeleteObject(BLEEDUI.selectedObject);
			}
			GameObject setting = GameObject.Find("Boundary_Camera");
			if(setting){
				BLEEDParameters Parameter = setting.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
				if(Parameter){
					// Parameters are divided by 255, so a stored 255 gives a full channel, and
					// alpha is forced to 1. Each channel is written through a copy because Color
					// is a struct returned by value from the property.
					float val = BLEEDParameters.GetValueByName(setting, "Sky_R") / 255f;
					Color co = BLEEDCamera.backgroundColor;
					co.r = val;
					BLEEDCamera.backgroundColor = co;
					val = BLEEDParameters.GetValueByName(setting, "Sky_G") / 255f;
					Color c1 = BLEEDCamera.backgroundColor;
					c1.g = val;
					BLEEDCamera.backgroundColor = c1;
					val = BLEEDParameters.GetValueByName(setting, "Sky_B") / 255f;
					Color c2 = BLEEDCamera.backgroundColor;
					c2.b = val;
					BLEEDCamera.backgroundColor = c2;
					val = 1f;
					Color c3 = BLEEDCamera.backgroundColor;
					c3.a = val;
					BLEEDCamera.backgroundColor = c3;
					
					GameObject light = GameObject.Find("BLEEDLight");
					if(light){
						Light light2 = light.GetComponent(typeof(Light)) as Light;
						if(light2){
							val = BLEEDParameters.GetValueByName(setting, "Light_R") / 255f;
							Color c4 = light2.color;
						  	c4.r = val;
						  	light2.color = c4;
							val = BLEEDParameters.GetValueByName(setting, "Light_G") / 255f;
							Color c5 = light2.color;
						  	c5.g = val;
						  	light2.color = c5;
							val = BLEEDParameters.GetValueByName(setting, "Light_B") / 255f;
							Color c6 = light2.color;
						  	c6.b = val;
						  	light2.color = c6;
							val = 1f;
							Color c7 = light2.color;
						  	c7.a = val;
						  	light2.color = c7;
							light2.intensity = BLEEDParameters.GetValueByName(setting, "Intensity");
						}
					}
				}
			}
		}
	}
	
	public static void CreateLineMaterial (){
		if(!(lineMaterial)){
			// The material is built from inline shader source with alpha blending, no depth
			// writes, no culling and vertex colours only, so the lines are translucent.
			lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" + "SubShader { Pass { " + " Blend SrcAlpha OneMinusSrcAlpha " + " ZWrite Off Cull Off Fog { Mode Off } " + " BindChannels {" + " Bind \"vertex\", vertex Bind \"color\", color }" + "} } }");
			// The material and its shader are hidden and not saved with the scene.
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	public virtual void OnPostRender (){
		if(BLEEDUI.selectedObject){
			GL.PushMatrix();
			CreateLineMaterial();
			lineMaterial.SetPass(0);
			GL.Begin(GL.LINES);
			GL.Color(new Color(0, 1, 1, 0.5f));
			Vector3 min = new Vector3();
			Vector3 max = new Vector3();
			GameObject go = BLEEDUI.selectedObject;
			foreach(Collider col in go.GetComponentsInChildren(typeof(Collider))){
				// For colliders that aren't boxes, the world axis-aligned bounds are drawn as a
				// flat rectangle at z 0, made of four vertex pairs.
				if(col.bounds.extents.magnitude != 0){
					if(col.GetType() != typeof(BoxCollider)){
						min = col.bounds.min;
						max = col.bounds.max;
						GL.Vertex3(min.x, min.y, 0);
						GL.Vertex3(max.x, min.y, 0);
						GL.Vertex3(max.x, min.y, 0);
						GL.Vertex3(max.x, max.y, 0);
						GL.Vertex3(max.x, max.y, 0);
						GL.Vertex3(min.x, max.y, 0);
						GL.Vertex3(min.x, max.y, 0);
						GL.Vertex3(min.x, min.y, 0);
					}else{
						BoxCollider boxCollider = col as BoxCollider;
						// Box colliders are drawn as an oriented box: corners are built in local
						// space from center and size, then moved to world space with the
						// collider's transform.
						min = boxCollider.center - boxCollider.size / 2;
						max = boxCollider.center + boxCollider.size / 2;
						UnityScript.Lang.Array vertices = new UnityScript.Lang.Array();
						vertices.Add(new Vector3(min.x, min.y, min.z));
						vertices.Add(new Vector3(min.x, max.y, min.z));
						vertices.Add(new Vector3(max.x, max.y, min.z));
						vertices.Add(new Vector3(max.x, min.y, min.z));
						vertices.Add(new Vector3(min.x, min.y, max.z));
						vertices.Add(new Vector3(min.x, max.y, max.z));
						vertices.Add(new Vector3(max.x, max.y, max.z));
						vertices.Add(new Vector3(max.x, min.y, max.z));
						Vector3[] builtin = vertices.ToBuiltin(typeof(Vector3)) as Vector3[];
						for(int i = 0; i < 8; i++) {
							builtin[i] = boxCollider.transform.TransformPoint(builtin[i]);
						}
						// Indices 0-3 are the min-z face and 4-7 the max-z face; the last four
						// lines join matching corners.
						DrawLine(builtin[0], builtin[1]);
						DrawLine(builtin[1], builtin[2]);
						DrawLine(builtin[2], builtin[3]);
						DrawLine(builtin[3], builtin[0]);
						
						DrawLine(builtin[4], builtin[5]);
						DrawLine(builtin[5], builtin[6]);
						DrawLine(builtin[6], builtin[7]);
						DrawLine(builtin[7], builtin[4]);
						
						DrawLine(builtin[0], builtin[4]);
						DrawLine(builtin[1], builtin[5]);
						DrawLine(builtin[2], builtin[6]);
						DrawLine(builtin[3], builtin[7]);
					}
				}
			}
			GL.End();
			GL.PopMatrix();
		}
		
	}
	
	/// <summary>
	/// Must be called between GL.Begin(GL.LINES) and GL.End, and each call adds one segment.
	/// </summary>
	public static void DrawLine (Vector3 v0, Vector3 v1){
		GL.Vertex3(v0.x, v0.y, v0.z);
		GL.Vertex3(v1.x, v1.y, v1.z);
	}
	
	public virtual void Main (){}
}
