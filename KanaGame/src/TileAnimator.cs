/*
 * Runs every tile animation on the board through named iTween tweens. It reaches tiles through the
 * shared Board of Block and uses the tile and screen sizes the owner assigns to its properties.
 * IsFaceUp picks the style: face-up tiles wiggle with a looping scale and tilt, while face-down
 * tiles turn about the y axis. Dismissing chains a shrink and push, then a fall, then a callback
 * that destroys the GameObject and clears its board cell. Callbacks arrive by method name, so the
 * names in the hashes must match the methods.
 */
using UnityEngine;
using System.Collections.Generic;
using BoardKit;

public class TileAnimator : MonoBehaviour
{
    private const float kRotationTime = 1.0f;
    private const float kPushTime = 0.4f; // A bit arbitrary. Blends shrinking and pushing animations together
    private const float kFallTime = 1.6f;
    private const float kFlipWaitTime = 1.0f;
    private const float kStopWaitTime = 0.001f;
    private const float kWiggleTime = 0.3f;
    private const float kStopWiggleTime = 0.15f;
    private const float kShakeTime = 0.4f;
    
    /// <summary>
    /// Tiles, the sizes and DefaultTileScale must be set before any public method is called,
    /// because Start does not initialise them.
    /// </summary>
    public Board<Block> Tiles { get; set; }
    public float TileSize { get; set; }
    public float ScreenW { get; set; }
    public float ScreenH { get; set; }
    public Vector3 DefaultTileScale { get; set; }
    public bool IsFaceUp { get; set; }
    
    public AudioSource shakeAudio;
    public AudioSource turnAudio;
    public AudioSource wiggleAudio;
    public AudioSource dismissAudio;

    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    
    }
    
    // PUBLIC
    
    public void ShakeTiles(Coord[] coords)
    {
        shakeAudio.Play();
        for (int i = 0; i < coords.Length; i++)
        {
            Coord coord = coords[i];
            // Each coord must point at a non-null Block, because its GameObject is read straight
            // away.
            Block tile  = Tiles[coord];
            ShakeTile(tile.GameObject);
        }
    }
    
    public void SelectTile(Block tile, float delay = 0.0f)
    {
        if (IsFaceUp)
        {
            wiggleAudio.Play();
            WiggleTile(tile.GameObject, tile.IsSelected, delay);
        }
        else
        {
            turnAudio.Play();
            // Stopping every tween on the tile cancels any turn or shake still running. The new
            // turn waits one extra millisecond, kStopWaitTime, so it starts after the stop.
            iTween.Stop(tile.GameObject);
            RotateTile(tile.GameObject, tile.IsSelected, delay + kStopWaitTime);
        }
    }
    
    public void DismissTilesAtCoords(List<Coord> coords)
    {
        dismissAudio.Play();
        for (int i = 0; i < coords.Count; i++)
        {
            Coord coord = coords[i];
            Block tile  = Tiles[coord];
            // Index -1 and a cleared selection mark the block as leaving while it animates. The
            // board cell itself is only emptied in OnCompleteDismissTile.
            tile.Index = -1;
            tile.IsSelected = false;
            if (IsFaceUp)
            {
                // Face up, the wiggle is stopped over kStopWiggleTime (0.15 s) and the dismissal
                // starts as that ends. Face down, the dismissal waits kFlipWaitTime, 1 s, which
                // equals kRotationTime.
                WiggleTile(tile.GameObject, tile.IsSelected, delay: 0.0f);
                DismissTile(tile.GameObject, delay: kStopWiggleTime);
            }
            else
            {
                DismissTile(tile.GameObject, delay: kFlipWaitTime);
            }
        }
    }
    
    public void DeselectTilesAtCoords(List<Coord> coords)
    {
        shakeAudio.Play();
        for (int i = 0; i < coords.Count; i++)
        {
            Coord coord = coords[i];
            Block tile  = Tiles[coord];
            tile.IsSelected = false;
            if (IsFaceUp)
            {
                WiggleTile(tile.GameObject, tile.IsSelected, delay: 0.0f);
                // The shake waits the same 0.15 s it takes to settle the wiggle.
                ShakeTile(tile.GameObject, delay: kStopWiggleTime);
            }
            else
            {
                // Shake starts after the one-second flip up; the flip back waits kFlipWaitTime +
                // kPushTime = 1.4 s, just as the 0.4 s shake ends.
                ShakeTile(tile.GameObject, delay: kFlipWaitTime);
                RotateTile(tile.GameObject, tile.IsSelected, delay: kFlipWaitTime + kPushTime);
            }
        }
    }
    
    public void RotateTile(GameObject tile, bool isSelected, float delay = 0.0f)
    {
        // Unselected tiles turn to 180.1 degrees on y and selected tiles turn back to 0.
        Vector3 vector = new Vector3(0.0f, 180.1f, 0.0f);
    
        if (isSelected)
            vector = new Vector3 (0.0f, 0.0f, 0.0f);
 
        object[] args = new object[]
        {
            "name", "rotateTile",
            "rotation", vector,
            "time", kRotationTime,
            "delay", delay
        };
        
        iTween.RotateTo(tile, iTween.Hash(args));
    }
    
    public void WiggleTile(GameObject tile, bool isSelected, float delay = 0.0f)
    {
        // A selected tile scales to 1.2 times the default and back in a 0.3 s ping-pong loop. It
        // also tilts in a random direction on the same loop.
        if (isSelected)
        {
            Vector3 scale = DefaultTileScale * 1.2f;
        
            object[] args = new object[]
            {
                "name", "wiggle1",
                "x", scale.x,
                "y", scale.y,
                "z", scale.z,
                "easetype", iTween.EaseType.linear,
                "looptype", iTween.LoopType.pingPong,
                "time", kWiggleTime,
                "delay", delay
            };
            iTween.ScaleTo(tile, iTween.Hash(args));
        
            // The integer overload of Random.Range is used, so x and y are whole degrees from -10
            // to 9 and z from -5 to 4.
            float x = Random.Range(-10, 10);
            float y = Random.Range(-10, 10);
            float z = Random.Range(-5, 5);
            
            args = new object[]
            {
                "name", "wiggle2",
                "rotation", new Vector3(x, y, z),
                "time", kWiggleTime,
                "delay", delay,
                "easetype", iTween.EaseType.easeInOutBack,
                "looptype", iTween.LoopType.pingPong
            };
            iTween.RotateTo(tile, iTween.Hash(args));
        }
        else
        {
            // An unselected tile scales back to default over 0.15 s. The looping tweens are only
            // stopped when this tween starts, so a delay also delays the stop.
            Vector3 scale = DefaultTileScale;
            object[] args = new object[]
            {
                "name", "stopWiggle",
                "x", scale.x,
                "y", scale.y,
                "z", scale.z,
                "easetype", iTween.EaseType.linear,
                "time", kStopWiggleTime,
                "delay", delay,
                "onstart", "OnStartStoppingWiggle",
                "onstarttarget", this.gameObject,
                "onstartparams", tile
            };
            iTween.ScaleTo(tile, iTween.Hash(args));
        }
    }
    
    public void ShakeTile(GameObject tile, float delay = 0.0f)
    {
        // The integer overload gives each axis a shake of 15 to 29 whole degrees.
        float x = Random.Range(15, 30);
        float y = Random.Range(15, 30);
        float z = Random.Range(15, 30);

        object[] args = new object[]
        {
            "name", "shake",
            "amount", new Vector3(x, y, z),
            "time", kShakeTime,
            "delay", delay
        };
        iTween.ShakeRotation(tile, iTween.Hash(args));
    }
    
    public void DismissTile(GameObject tile, float delay = 0.0f)
    {
        // The shrink and the push toward the camera share kPushTime; the fall starts once both have
        // finished.

        float x = Random.Range(0.6f, 0.8f);
        // One factor serves all three axes, so the tile shrinks evenly to 60-80 % of its current
        // scale.
        float y = x;
        float z = x;
 
        object[] args = new object[]
        {
            "amount", new Vector3(x, y, z),
            "time", kPushTime,
            "delay", delay,
            "easetype", iTween.EaseType.easeInOutBack
        };
        iTween.ScaleBy(tile, iTween.Hash(args));
        
        // The push drifts up to 0.2 tile sizes sideways and 0.05 vertically, and moves one full
        // tile size along z.
        x = 0.2f * Random.Range(-TileSize, TileSize);
        y = 0.05f * Random.Range(-TileSize, TileSize);
        z = TileSize;
 
        args = new object[]
        {
            "amount", new Vector3(x, y, z),
            "time", kPushTime,
            "delay", delay,
            "easetype", iTween.EaseType.easeInOutBack
        };
        iTween.MoveBy(tile, iTween.Hash(args));
    
        x = 2.0f * Random.Range(-TileSize, TileSize);
        // The fall drifts up to two tile sizes sideways and drops between one and one and a half
        // screen heights. With ScreenH 768 the drop is 768 to 1152 units.
        y = -Random.Range(ScreenH, 1.5f * ScreenH);
     
        args = new object[]
        {
            "amount", new Vector3(x, y, 0.0f),
            "time", kFallTime,
            "delay", kPushTime + delay,
            "easetype", iTween.EaseType.easeInOutCirc,
            "oncomplete", "OnCompleteDismissTile",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", tile
        };
        // The tile travels through oncompleteparams, so the callback can find which block
        // finished.
        iTween.MoveBy(tile, iTween.Hash(args));
    }
    
    private void StopWiggling(GameObject tile)
    {
        iTween.StopByName(tile, "wiggle1");
        iTween.StopByName(tile, "wiggle2");
        // The rotation eases back to zero over the same 0.15 s as the scale reset.
        iTween.RotateTo(tile, new Vector3(0.0f, 0.0f, 0.0f), kStopWiggleTime);
    }
    
    void OnCompleteDismissTile(object arg)
    {
        GameObject tile = (GameObject)arg;
        // Searches for the block holding this GameObject, and shouldStop ends the walk after the
        // first match. If no cell holds it, nothing is destroyed.
        Tiles.EnumerateObjects(delegate(Block obj, int row, int col, ref bool shouldStop)
                               {
                                   if (obj != null && obj.GameObject == tile)
                                   {
                                       GameObject.Destroy(tile);
                                       Tiles[row, col] = null;
                                       shouldStop = true;
                                   }
                               });
    }
    
    void OnStartStoppingWiggle(object arg)
    {
        // onstartparams delivers the tile as an object, so it is cast back here.
        GameObject tile = (GameObject)arg;
        StopWiggling(tile);
    }
}
