/*
 * Keeps a textured world-space canvas on the head's gaze line every LateUpdate. Init creates a
 * Canvas, a CanvasScaler and a child RawImage when they are missing, then sets isReady, and
 * LateUpdate moves nothing until that flag is set. The mode picks the depth: a fixed distance
 * ahead, the first raycast hit, or a hit only on objectLayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Crosshair3D : MonoBehaviour
{
    public enum CrosshairMode
    {
        Dynamic,
        DynamicObjects,
        FixedDepth
    }

    public CrosshairMode mode = CrosshairMode.FixedDepth;
    /// <summary>
    /// Compared with the hit object's layer only in DynamicObjects mode.
    /// </summary>
    public int objectLayer = 8;
    /// <summary>
    /// Distance the crosshair is pulled back from a hit point toward the head, so it sits in front
    /// of the surface.
    /// </summary>
    public float offsetFromObjects = 0.1f;
    public float fixedDepth = 3.0f;
    public Texture texture;
    public Vector2 textureSize = new Vector2(0.2f, 0.2f);

    private Canvas canvas;
    private CanvasScaler canvasScaler;
    private RawImage rawImage;
    public bool isReady;

    private void Awake()
    {
        // If no texture is assigned beforehand, a caller must set one and call Init before the
        // crosshair appears.
        if (texture != null)
        {
            Init();
        }
    }

    public void Init()
    {
        if (texture == null)
        {
            Debug.LogError("Crosshair3D requires cameraController and texture values set.");
            return;
        }
        
        canvas = gameObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            gameObject.AddComponent<Canvas>();
            canvas = gameObject.GetComponent<Canvas>();
        }
        
        canvas.renderMode = RenderMode.WorldSpace;

        RectTransform canvasRectTransform = canvas.GetComponent<RectTransform>();
        canvasRectTransform.sizeDelta = textureSize;

        canvasScaler = gameObject.GetComponent<CanvasScaler>();
        if (canvasScaler == null)
        {
            gameObject.AddComponent<CanvasScaler>();
            canvasScaler = gameObject.GetComponent<CanvasScaler>();
        }

        // Searches this object and its children, and creates a child named RawImage only if none
        // exists.
        rawImage = gameObject.GetComponentInChildren<RawImage>();
        if (rawImage == null)
        {
            GameObject tmp = new GameObject();
            tmp.name = "RawImage";
            tmp.transform.parent = gameObject.transform;
            tmp.AddComponent<RawImage>();
            rawImage = tmp.GetComponent<RawImage>();
        }

        // Gives the image the same size as the canvas so that it fills the canvas.
        canvasRectTransform = rawImage.GetComponent<RectTransform>();
        canvasRectTransform.sizeDelta = textureSize;
 
        rawImage.texture = texture;

        isReady = true;
    }

    private void LateUpdate()
    {
        if (!isReady)
        {
            return;
        }
        
        // Current position of head in world
        Vector3 position = GvrVRHelpers.GetHeadPosition();
        Vector3 forward = GvrVRHelpers.GetHeadForward();
        
        // Make sure canvas is rendering.
        GetComponent<Canvas>().enabled = true;

        switch (mode)
        {
            case CrosshairMode.Dynamic:
                Ray ray = new Ray(position, forward);
                RaycastHit hit;

                // On a miss the crosshair keeps its last position. For example, a hit 5 units away
                // with an offset of 0.1 puts the crosshair 4.9 units from the head, facing back
                // along the gaze.
                if (Physics.Raycast(ray, out hit))
                {
                    gameObject.transform.position = hit.point + (-forward * offsetFromObjects);
                    gameObject.transform.forward = -forward;
                }
                break;

            case CrosshairMode.DynamicObjects:
                ray = new Ray(position, forward);
                hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.gameObject.layer != objectLayer)
                    {
                        // The canvas stays hidden only for this frame, because the top of
                        // LateUpdate enables it again.
                        GetComponent<Canvas>().enabled = false;
                        return;
                    }

                    gameObject.transform.position = hit.point + (-forward * offsetFromObjects);
                    gameObject.transform.forward = -forward;
                }
                break;

            case CrosshairMode.FixedDepth:
                // For example, a depth of 3.0 puts the crosshair 3 units ahead of the head,
                // whatever lies in between.
                gameObject.transform.position = position + forward * fixedDepth;
                gameObject.transform.forward = -forward;
                break;

            default:
                break;
        }
    }

    public RaycastHit GetRaycastHit()
    {
        // Current position of head in world
        Vector3 position = GvrVRHelpers.GetHeadPosition();
        // The ray starts 1.3 units above the head position.
        position.y += 1.3f;
        Vector3 forward = GvrVRHelpers.GetHeadForward();
        Ray ray = new Ray(position, forward);
        RaycastHit hit;

        // The hit result is ignored, so a miss returns a default RaycastHit whose collider is
        // null.
        Physics.Raycast(ray, out hit);
        return hit;
    }
}
