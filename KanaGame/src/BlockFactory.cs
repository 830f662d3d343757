/*
 * Instantiates the tile prefab under Parent for each block, sizes it to the requested tile width,
 * assigns the materials and the block's text, and links the new object back to the block. While
 * Romaji blocks are added, it keeps the smallest text scale that holds each label within 0.7 of
 * the tile's width. AdjustRomajiScale applies that shared scale, so it should run only after all
 * blocks of a board have been added.
 */
using UnityEngine;
using System;

public class BlockFactory : MonoBehaviour
{
    public Transform Prefab
    {
        get;
        set;
    }

    public Transform Parent
    {
        get;
        set;
    }

    private static float maxTextRatio = 0.7f;
    /// <summary>
    /// Kept by each factory, so a later board's text is not shrunk for an earlier board's words.
    /// </summary>
    private float minScale = 1f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddTileGameObject(Block block, Vector3 pos, float tileSize,
        Material[] materials)
    {
        Transform card = Instantiate(Prefab, pos, Quaternion.identity) as Transform;
        card.parent = Parent;
        card.localPosition = pos;

        DynamicText info = card.FindChild("Text").GetComponent<DynamicText>();
        MeshRenderer rend = card.FindChild("Tile").GetComponent<MeshRenderer>();
        rend.sharedMaterials = materials;

        // Scales the card so the tile's full width, twice its x extent, equals tileSize; for
        // example, tileSize 2 with an extent of 0.5 gives a factor of 2.
        float scaleChange = 0.5f * tileSize / rend.bounds.extents.x;
        card.localScale *= scaleChange;
                
        block.GameObject = card.gameObject;
        info.serializedText = block.String;
        info.SetText(info.serializedText);

        // Measures label width against tile width. A label extent of 1.4 on a tile extent of 1
        // gives a ratio of 1.4, so minScale drops to 0.7 / 1.4 = 0.5 unless it is already smaller.
        float extentRatio = info.renderer.bounds.extents.x / rend.bounds.extents.x;

        if (block.Type == GameType.Romaji && extentRatio > maxTextRatio)
        {
            minScale = Mathf.Min(minScale, maxTextRatio / extentRatio);
        }
    }

    public void AdjustRomajiScale(Block block)
    {
        if (block.Type != GameType.Romaji)
            return;

        DynamicText info = block.GameObject.transform.FindChild("Text").GetComponent<DynamicText>();
        // Multiplies the current scale, so calling this twice on the same block shrinks the text
        // twice.
        info.transform.localScale *= minScale;
    }
}
