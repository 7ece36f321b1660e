/*
 * Shows or hides the view-blocking overlays and moves the bucket overlay while the sheep turns.
 * Spin speed comes from the Rotate component on the object named SheepCenter. Above a speed of
 * 0.01 the bucket drifts and can lean; at or below it, the bucket stays still.
 */
using UnityEngine;

public class VisionBlocker : MonoBehaviour
{
    GameObject SheepCenter;
    Rotate Rotate;
    public GameObject visionPaperBag, visionBucket, visionEmo, visionPirate, bucket,noRight;
    Vector3 bucketDestination;
    bool hasBucket;

    void Start()
    {
        SheepCenter = GameObject.Find("SheepCenter");
        Rotate = SheepCenter.GetComponent<Rotate>();
        // The integer Random.Range excludes its upper bound, so the target y runs from 115 to 249.
        bucketDestination = new Vector3(0, Random.Range(115, 250), 0);
    }

    void Update()
    {
        if (hasBucket && Rotate.GetSpeed() > 0.01f)
        {
            // The exact comparison works because MoveTowards lands on the target once within
            // reach. At 300 units per second, a new random target is picked on each arrival.
            if (bucket.transform.localPosition == bucketDestination)
            {
                bucketDestination = new Vector3(0, Random.Range(115, 250), 0);
            }
            else
            {
                bucket.transform.localPosition = Vector3.MoveTowards(bucket.transform.localPosition, bucketDestination, Time.deltaTime * 300);
            }
        }
    }

    public void SetEmo(bool newBool)
    {
        visionEmo.SetActive(newBool);
    }

    public void SetPaperBag(bool newBool)
    {
        visionPaperBag.SetActive(newBool);
    }

    public void SetNoRight(bool newBool)
    {
        noRight.SetActive(newBool);
    }

    public void SetBucket(bool newBool)
    {
        // hasBucket gates the drift in Update, so turning the bucket off also stops its movement.
        hasBucket = newBool;
        visionBucket.SetActive(newBool);
    }

    public void SetPirate(bool newBool)
    {
        visionPirate.SetActive(newBool);
    }

    /// <summary>
    /// Sets an absolute tilt instead of adding to it, so repeated calls don't accumulate.
    /// </summary>
    public void BucketLeanLeft()
    {
        if (Rotate.GetSpeed() > 0.01f)
        {
            bucket.transform.eulerAngles = new Vector3(0, 0, -15);
        }
    }

    public void BucketLeanRight()
    {
        if (Rotate.GetSpeed() > 0.01f)
        {
            bucket.transform.eulerAngles = new Vector3(0, 0, 15);
        }
    }
}
