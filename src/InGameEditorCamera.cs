/*
 * Sets up the main camera as an orthographic editor camera and keeps it in place each frame. Start
 * removes the camera's AudioListener and fixes its projection and clip planes. It also reads two
 * boundary rectangles from named scene objects and seeds GlobalTouchHandler's zoom. LateUpdate
 * then lays out the editor scrollbar background and its icons from screen positions held in
 * InGameEditorUI's static fields, scaling each to a share of the view height. It then turns the
 * touch zoom into the camera's orthographic size and shifts the camera back inside the camera
 * boundary. BLEEDCamera is static and set in Start, so LateUpdate depends on Start having run.
 */
using System;
using UnityEngine;



[Serializable]
public class InGameEditorCamera : MonoBehaviour
{
    /// <summary>
    /// World-space x/y rectangle of the Boundary_Camera mesh; stays an all-zero Rect if that object
    /// or its MeshRenderer is missing.
    /// </summary>
    private Rect cameraBounds;

    public static Camera BLEEDCamera;
    
    private bool wasMoved;

    /// <summary>
    /// Re-applied to the camera's position and clip planes on every LateUpdate, so other code that
    /// changes them is overridden each frame.
    /// </summary>
    public static float cameraZ = -10000;
    public static float cameraFarClip = 100000f;
    public static float cameraNearClip = 0.1f;

    // Use this for initialization
    public virtual void Start()
    {
        BLEEDCamera = Camera.main;

        AudioListener listener = BLEEDCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
        if (listener) 
            Destroy(listener);

        BLEEDCamera.orthographic = true;
        BLEEDCamera.orthographicSize = 10f;

        BLEEDCamera.farClipPlane = cameraFarClip;
        BLEEDCamera.nearClipPlane = cameraNearClip;

        // GetBoundsRect also disables the boundary mesh's renderer, so the boundary is used for
        // its size but is never drawn.
        GameObject boundaryCamera = GameObject.Find("Boundary_Camera");
        cameraBounds = GetBoundsRect(boundaryCamera);

        GameObject boundaryLevel = GameObject.Find("Boundary_Level");
        Rect levelBounds = GetBoundsRect(boundaryLevel);

        // The zoom read from the boundary object's parameters goes to GlobalTouchHandler, and
        // LateUpdate reads it back from there each frame.
        GlobalTouchHandler.SetOrthographicSize(BLEEDParameters.GetValueByName(boundaryCamera, "InitialZoom"));
    }

    // Update is called once per frame
    public virtual void LateUpdate()
    {   
        if (InGameEditorUI.editorScrollbarBackground)
        {
            GameObject bgObject = InGameEditorUI.editorScrollbarBackground;

            // A near-zero x scale is reset to 1, so the old scale can serve as a divisor when the
            // pivot offset is rescaled below.
            if (bgObject.transform.localScale.x < 0.0001f)
                bgObject.transform.localScale = new Vector3(1, 1, 1);

            Vector3 scale = bgObject.transform.localScale;

            // Sentinel extremes: renderers with zero extents are skipped, and any real bounds
            // inside ±10000 replace these values.
            Vector2 minBounds = new Vector2(10000f, 10000f);
            Vector2 maxBounds = new Vector2(-10000f, -10000f);

            foreach (Renderer childRenderer in bgObject.GetComponentsInChildren(typeof(Renderer)))
            {
                if (childRenderer.bounds.extents.magnitude != 0)
                {
                    minBounds = Vector2.Min(minBounds, childRenderer.bounds.min);
                    maxBounds = Vector2.Max(maxBounds, childRenderer.bounds.max);
                }
            }

            // The larger side is divided by the current scale to get the unscaled size. Example:
            // bounds 4x2 at scale 2 give 2. With orthographicSize 10, desiredZoom is 1/2*20 = 10,
            // so the larger side spans the full view height before the 3 and 1.4 stretch.
            Vector2 sizeBounds = maxBounds - minBounds;
            float maxObjectSize = 0;
            if (sizeBounds.x > sizeBounds.y)
                maxObjectSize = sizeBounds.x / (bgObject.transform.localScale.x == 0 ? 1 : bgObject.transform.localScale.x);
            else
                maxObjectSize = sizeBounds.y / (bgObject.transform.localScale.y == 0 ? 1 : bgObject.transform.localScale.y);
            float desiredZoom = 1f / maxObjectSize;
            desiredZoom *= BLEEDCamera.orthographicSize * 2f;

            Vector3 localScale = new Vector3(desiredZoom * 3f, desiredZoom * 1.4f, desiredZoom);

            Vector3 onScreenPos = InGameEditorUI.editorScrollbarBackgroundPosition;

            Vector3 onWorldPos = BLEEDCamera.ScreenToWorldPoint(onScreenPos);

            // The distance from the pivot to the bounds centre is rescaled from the old scale to
            // the new one, so after scaling, the centre of the bounds, not the pivot, lands on the
            // target screen point.
            float xOffsetFromCenterPivot = (bgObject.transform.position.x - (minBounds.x + maxBounds.x) / 2) * localScale.x / scale.x;
            float yOffsetFromCenterPivot = (bgObject.transform.position.y - (minBounds.y + maxBounds.y) / 2) * localScale.y / scale.y;
            bgObject.transform.position = onWorldPos + new Vector3(xOffsetFromCenterPivot, yOffsetFromCenterPivot, 0);

            bgObject.transform.position = new Vector3(bgObject.transform.position.x, bgObject.transform.position.y, -2) ;    // return the object back behind the editor icons
            bgObject.transform.localScale = localScale;
        }


        // Icons are placed only while their scroll-shifted x lies strictly between 0 and
        // Screen.width; the others are hidden in the else branch.
        if (InGameEditorUI.scrollbarObjectArray != null && InGameEditorUI.scrollbarObjectPositionArray != null)
        {
            for (int i = 0; i < InGameEditorUI.scrollbarObjectArray.Length; i++)
            {
                if (InGameEditorUI.scrollbarObjectArray[i] &&
                    InGameEditorUI.scrollbarObjectPositionArray[i].x - InGameEditorUI.scrollbarScrollOffsetX > 0 &&
                    InGameEditorUI.scrollbarObjectPositionArray[i].x - InGameEditorUI.scrollbarScrollOffsetX < Screen.width)
                {
                    GameObject thisObject = InGameEditorUI.scrollbarObjectArray[i];

                    if (thisObject.transform.localScale.x < 0.0001f)
                        thisObject.transform.localScale = new Vector3(1, 1, 1);

                    Vector3 scale = thisObject.transform.localScale;

                    Vector2 minBounds = new Vector2(10000f, 10000f);
                    Vector2 maxBounds = new Vector2(-10000f, -10000f);

                    foreach (Renderer childRenderer in thisObject.GetComponentsInChildren(typeof(Renderer)))
                    {
                        if (childRenderer.bounds.extents.magnitude != 0)
                        {
                            minBounds = Vector2.Min(minBounds, childRenderer.bounds.min);
                            maxBounds = Vector2.Max(maxBounds, childRenderer.bounds.max);
                        }
                    }

                    Vector2 sizeBounds = maxBounds - minBounds;
                    float maxObjectSize = 0;
                    if (sizeBounds.x > sizeBounds.y)
                        maxObjectSize = sizeBounds.x / (thisObject.transform.localScale.x == 0 ? 1 : thisObject.transform.localScale.x);
                    else
                        maxObjectSize = sizeBounds.y / (thisObject.transform.localScale.y == 0 ? 1 : thisObject.transform.localScale.y);
                    float desiredZoom = 1f / maxObjectSize;
                    // Dividing by 8 makes each icon's larger side one eighth of the view height,
                    // for example 2.5 units when orthographicSize is 10.
                    desiredZoom *= BLEEDCamera.orthographicSize * 2 / 8f;

                    Vector3 localScale;

                    // Character icons are narrowed to 0.6 of their width; all other modes scale
                    // uniformly.
                    if (InGameEditorUI.scrollbarMode == InGameEditorScrollbarModeEnum.Characters)
                        localScale = new Vector3(desiredZoom * 0.6f, desiredZoom, desiredZoom);
                    else
                        localScale = new Vector3(desiredZoom, desiredZoom, desiredZoom);

                    Vector3 onScreenPos = InGameEditorUI.scrollbarObjectPositionArray[i];
                    onScreenPos.x = onScreenPos.x - InGameEditorUI.scrollbarScrollOffsetX;

                    Vector3 onWorldPos = BLEEDCamera.ScreenToWorldPoint(onScreenPos);

                    float xOffsetFromCenterPivot = (thisObject.transform.position.x - (minBounds.x + maxBounds.x) / 2) * localScale.x / scale.x;
                    float yOffsetFromCenterPivot = (thisObject.transform.position.y - (minBounds.y + maxBounds.y) / 2) * localScale.y / scale.y;
                    thisObject.transform.position = onWorldPos + new Vector3(xOffsetFromCenterPivot, yOffsetFromCenterPivot, 0);

                    // Z -5 puts icons nearer the camera than the background at -2, so they draw
                    // over it.
                    thisObject.transform.position = new Vector3(thisObject.transform.position.x, thisObject.transform.position.y, -5);    
                    thisObject.transform.localScale = localScale;
                }
                else if (InGameEditorUI.scrollbarObjectArray[i])
                {
                    // Icons that are off screen are pushed to Z -10000, the camera's own depth,
                    // which puts them at the near clip and so hides them. Empty slots are skipped.
                    GameObject thisObject = InGameEditorUI.scrollbarObjectArray[i];
                    thisObject.transform.position = new Vector3(
                        thisObject.transform.position.x, 
                        thisObject.transform.position.y, -10000);    
                }
            }
        }


        // The touch zoom is divided by 0.75 to give the view's half-width. Multiplying by
        // height/width turns that into Unity's half-height orthographic size. Example: zoom 7.5 on
        // 1920x1080 gives a range of 10 and a size of 10*0.5625 = 5.625.
        float currentZoomRange = GlobalTouchHandler.GetOrthographicSize() / 0.75f;
        float screenFactor = (float)Screen.height / (float)Screen.width;
        this.gameObject.camera.orthographicSize = currentZoomRange * screenFactor;



        //
        //
        //  Clamp TOP RIGHT position
        //
        //
        Vector3 topRightPos = this.camera.WorldToViewportPoint(
             this.camera.gameObject.transform.position + new Vector3(1, 1, 1));

        Vector3 offset = Vector3.zero;


        // check if horizontal zoom fits bounds, reduce if need to
        if (currentZoomRange * 2 > (cameraBounds.xMax - cameraBounds.xMin))
        {
            currentZoomRange = (cameraBounds.xMax - cameraBounds.xMin) / 2f;
            this.gameObject.camera.orthographicSize = currentZoomRange * screenFactor;
        }


        // Depth and clip planes are forced again here, before the corner is measured, so the clamp
        // uses the final camera setup.
        BLEEDCamera.transform.position = new Vector3(BLEEDCamera.transform.position.x, BLEEDCamera.transform.position.y, cameraZ);
        BLEEDCamera.farClipPlane = cameraFarClip;
        BLEEDCamera.nearClipPlane = cameraNearClip;



        Vector3 topRightAdjusted = BLEEDCamera.ViewportToWorldPoint(new Vector3(1f, 1f, topRightPos.z));

        // Each offset is 0 or negative: it is nonzero only when the top-right corner lies past
        // xMax or yMax, and it pulls the camera back by that overshoot.
        offset.x = Mathf.Min(cameraBounds.xMax - topRightAdjusted.x, 0);

        offset.y = Mathf.Min(cameraBounds.yMax - topRightAdjusted.y, 0);

        this.transform.position += offset;



        //
        //
        //  Clamp BOTTOM LEFT position
        //
        //

        Vector3 bottomLeft = this.camera.ViewportToWorldPoint(new Vector3(0, 0, topRightPos.z));

        // Each offset is 0 or positive: it pushes the camera right or up by how far the
        // bottom-left corner lies below xMin or yMin.
        offset.x = Mathf.Max(cameraBounds.xMin - bottomLeft.x, 0);

        offset.y = Mathf.Max(cameraBounds.yMin - bottomLeft.y, 0);

        // After the right/top clamp, the bottom/left clamp wins when both apply; a view that the
        // bottom clamp moves up is then lowered 1.5 units, so it sits 1.5 units below yMin.
        if (offset.y > 0)
            offset.y -= 1.5f;
        this.transform.position += offset;
    }

    public static Material lineMaterial;
    /// <summary>
    /// Builds the material once and reuses it. HideAndDontSave keeps it and its shader out of the
    /// hierarchy and out of saved scenes.
    /// </summary>
    public static void CreateLineMaterial()
    {
        if (!lineMaterial)
        {
            // Unity has a built-in shader that is useful for drawing
            // simple colored things. In this case, we use
            // a standard alpha blend mode.
            lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" 
                + "SubShader { Pass { "
                + " Blend SrcAlpha OneMinusSrcAlpha "
                + " ZWrite Off Cull Off Fog { Mode Off } " 
                + " BindChannels {"
                + " Bind \"vertex\", vertex Bind \"color\", color }"
                + "} } }");
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
    }

    // Will be called after all regular rendering is done
    public virtual void OnPostRender()
    {
    }

    /// <summary>
    /// Emits the two endpoints as GL vertices, so the caller must already be inside a
    /// GL.Begin(GL.LINES) block. It also writes a log line on every call.
    /// </summary>
    public static void DrawLine(Vector3 v0, Vector3 v1)
    {
        Debug.Log(" =*= Drawing LINE! =*=");
        GL.Vertex3(v0.x, v0.y, v0.z);
        GL.Vertex3(v1.x, v1.y, v1.z);
    }

    /// <summary>
    /// Returns the world-space x/y bounding box of the first MeshRenderer under boundaryObject and
    /// disables that renderer. If the object or renderer is missing, it returns an all-zero Rect.
    /// </summary>
    Rect GetBoundsRect(GameObject boundaryObject)
    {
        Rect outRect = new Rect();
        if (boundaryObject)
        {
            MeshRenderer renderer = boundaryObject.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
            if (renderer)
            {
                // x and xMin both set the left edge; the width and height written afterwards equal
                // the bounds size, so xMax and yMax stay consistent.
                outRect.x = outRect.xMin = renderer.bounds.center.x - renderer.bounds.extents.x;
                outRect.y = outRect.yMin = renderer.bounds.center.y - renderer.bounds.extents.y;
                outRect.xMax = renderer.bounds.center.x + renderer.bounds.extents.x;
                outRect.yMax = renderer.bounds.center.y + renderer.bounds.extents.y;
                outRect.width = renderer.bounds.size.x;
                outRect.height = renderer.bounds.size.y;
                renderer.enabled = false;
            }
        }

        return outRect;
    }
}
