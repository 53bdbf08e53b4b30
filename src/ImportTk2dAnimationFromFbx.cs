/*
 * Builds a sprite rig from an imported model hierarchy at start. It takes each child transform's
 * name as a sprite name and attaches a mirrored sprite instance from a loaded collection to that
 * child. It then loops the "walk" clip, restarting it in Update whenever playback stops.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[AddComponentMenu("FENTEDOR Core/Graphics/AnimationFromFbxImporter")]
public class ImportTk2dAnimationFromFbx : MonoBehaviour
{
    public string atlasCollectionName;

    private GameObject bodyPartPrefab;

    public float scaleFactor = 0.15f;

    private string animationName = "walk";

    private void Start()
    {
        transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
        bodyPartPrefab = Resources.Load("Prefabs/BodyPartPrefab") as GameObject;
        // GetComponentsInChildren includes this transform itself, hence the check below. The array
        // is taken before any parts are spawned, so the new sprites are not visited by the loop.
        Transform[] bonesObject = gameObject.GetComponentsInChildren<Transform>();
        if (atlasCollectionName != string.Empty)
        {
            string pathToAtlasCol = "Atlasses/" + atlasCollectionName + "Data/data";
            tk2dSpriteCollectionData tkAtlasCollectionLoad = (tk2dSpriteCollectionData)Resources.Load(pathToAtlasCol, typeof(tk2dSpriteCollectionData));
            foreach (Transform bone in bonesObject)
            {
                if (bone != this.transform)
                {
                    string spriteName = bone.name;
                    if (spriteName.Equals("blank_png"))
                    {
                        continue;
                    }

                    // The last four characters, a suffix such as "_png", are dropped, so
                    // "arm3_png" becomes "arm3". A name shorter than four characters makes Remove
                    // throw.
                    spriteName = spriteName.Remove(spriteName.Length - 4, 4);
                    // The first run of digits in the name sets draw order: "arm3" gives 3, later a
                    // z offset of 3 * 0.0005 = 0.0015. A name with no digits makes int.Parse
                    // throw.
                    int spriteQueue = int.Parse(System.Text.RegularExpressions.Regex.Match(spriteName, "\\d+").Value);
                    bone.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                    GameObject bPart = Instantiate(bodyPartPrefab, bone.position, bone.rotation) as GameObject;
                    bPart.GetComponent<tk2dSprite>().Collection = tkAtlasCollectionLoad;
                    bPart.GetComponent<tk2dSprite>().spriteId = bPart.GetComponent<tk2dSprite>().GetSpriteIdByName(spriteName);
                    Vector3 nextSpriteScale = bPart.GetComponent<tk2dSprite>().scale;
                    // Negating x flips the sprite horizontally.
                    nextSpriteScale.x = -nextSpriteScale.x;
                    bPart.GetComponent<tk2dSprite>().scale = nextSpriteScale;
                    // Parenting to the bone makes the sprite follow the bone's animation.
                    bPart.transform.parent = bone;
                    bPart.transform.Translate(new Vector3(0f, 0f, spriteQueue * 0.0005f));
                    bPart.name = spriteName + "Sprite";
                }
            }
        }

        // The clip is played only if the animation has one named "walk".
        if (animation.GetClip(animationName))
        {
            animation.Play(animationName);
        }
    }

    private void Update()
    {
        if (!animation.isPlaying && animation.GetClip(animationName))
        {
            animation.Play(animationName);
        }
    }
}
