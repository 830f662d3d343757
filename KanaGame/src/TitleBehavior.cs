/*
 * Animates the child transforms tagged "TitleBlock" with iTween. Every five seconds or so they
 * wobble with random rotations, and a click punches them outward. A two-second punch window both
 * blocks a new punch and makes the next rotation cycle skip.
 */
using UnityEngine;

public class TitleBehavior : MonoBehaviour
{
    public AudioSource punchAudio;

    float elapsedRotationTime = 0;
    float punchTime = 2;
    /// <summary>
    /// Starts above punchTime, so the first click punches at once and rotations are not blocked at
    /// start.
    /// </summary>
    float elapsedPunchTime = 3;
    float minRotateTime = 2;
    float maxRotateTime = 4;
    float rotationTimeInterval = 5;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // The punch timer stops once it passes punchTime and stays there until the next punch
        // resets it to 0.
        if( elapsedPunchTime < punchTime ) 
        {
            elapsedPunchTime += Time.deltaTime;
        }
        if (elapsedRotationTime < rotationTimeInterval)
        {
            elapsedRotationTime += Time.deltaTime;
        }
        else
        {
            elapsedRotationTime = 0;
            RotateTiles();
        }
    }
        

    void OnMouseDown()
    {
        PunchTiles();
    }

    void PunchTiles()
    {
        if (elapsedPunchTime > punchTime)
        {
            punchAudio.Play();

            elapsedPunchTime = 0;

            Transform[] trans = GetComponentsInChildren<Transform>();
            foreach (Transform tr in trans)
            {
                if (tr.tag == "TitleBlock") 
                {
                    // The punch amount is 1.25 times each block's local offset, so blocks farther
                    // from the centre move farther.
                    Vector3 vec = tr.localPosition * 1.25f;
                    float delay = 0.05f;
                    // Cancels running tweens and quickly resets rotation over the 0.05 s that the
                    // punch is delayed by.
                    iTween.Stop(tr.gameObject);
                    iTween.RotateTo(tr.gameObject, new Vector3(0, 0, 0), delay);
                    iTween.PunchPosition(tr.gameObject, iTween.Hash(
                        "amount", vec,
                        "time", punchTime,
                        "delay", delay));
                }
            }
        }
    }

    void RotateTiles()
    {
        if (elapsedPunchTime < punchTime) 
        {
            return;
        }
        
        Transform[] trans = GetComponentsInChildren<Transform>();
        int i = 0;
        foreach (Transform tr in trans)
        {
            if (tr.tag == "TitleBlock") 
            {
                float rotateTime = Random.Range(minRotateTime, maxRotateTime);
                // Delay grows with i, and i counts every transform returned, including this
                // object's own and untagged ones, so later children start later.
                float delay = 0.2f + i * Random.Range(0, 0.2f);
                // Integer Random.Range excludes its upper bound: this yields 1 or 2, so sign is −1
                // or 1, and the angle is 60 to 89 degrees either way.
                float sign = Mathf.Pow(-1, Random.Range(1, 3));
                float angle = Random.Range(60, 90) * sign;

                iTween.RotateTo(tr.gameObject, new Vector3(0, 0, 0), delay);
                iTween.PunchRotation(tr.gameObject, iTween.Hash(
                    "y", angle,
                    "time", rotateTime,
                    "delay", delay));
            }
            i++;
        }
    }
}
