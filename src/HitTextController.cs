/*
 * A floating score label that shows a hit value, then drifts upward and fades a little every frame
 * until it is fully transparent, when it destroys its own object. SetText may be called right
 * after instantiation, before Start runs, so both look up the text mesh only if it is still null.
 */
using System;
using UnityEngine;

public class HitTextController : MonoBehaviour
{
    private float offsetY;

    private float offsetAlpha;

    private tk2dTextMesh textMesh;

    private void Start()
    {
        offsetY = 0.001f;
        offsetAlpha = 0.01f;
        if (textMesh == null)
        {
            textMesh = gameObject.GetComponent<tk2dTextMesh>();
        }
    }

    private void Update()
    {
        if (textMesh.color.a > 0f)
        {
            // Alpha drops by 0.01 per frame, so a label starting at alpha 1 disappears after about
            // 100 frames, rising 0.001 per frame.
            textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, textMesh.color.a - offsetAlpha);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + offsetY, gameObject.transform.position.z);
            textMesh.Commit();
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public void SetText(float score)
    {
        if (textMesh == null)
        {
            textMesh = gameObject.GetComponent<tk2dTextMesh>();
        }

        // Bigger scores draw bigger: a score of 10 gives scale 1 + 0.25 = 1.25.
        float scaleTo = 1f + (0.025f * score);
        textMesh.scale = new Vector3(scaleTo, scaleTo, 1f);
        textMesh.text = score.ToString();
        textMesh.Commit();
    }
}
