/*
 * Hides its GameObject once LifeTime seconds of frames have passed; subclass Update overrides must
 * call base.Update to keep this timer running.
 */
using UnityEngine;

public abstract class AbstractMovement : MonoBehaviour
{
    protected Transform myTransform;

    private float timeCounter = 0;

    public float LifeTime { get; set; }

    void Awake()
    {
        myTransform = transform;
    }

    protected virtual void Update()
    {
        if (timeCounter >= LifeTime)
        {
            // Reset first so a reactivated object gets a full LifeTime again.
            timeCounter = 0;
            gameObject.SetActive(false);
            return;
        }

        timeCounter += Time.deltaTime;
    }
}
