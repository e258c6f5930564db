using UnityEngine;

public class PlayerStretch : MonoBehaviour {
    public float deathSeed = 50f; // the amount of force applied to death mvmt
    public float growSpeed = 2.5f; // the speed that u grow xd

    public float shrinkLockThreshold = 0.01f; // threshold to be locked in place
    public float maxStretch = 100f; // max distance that u can stretch (for finding positions)
    public float resetAfter = 5f; // time in seconds to reset level

    /// <summary>
    /// Moves are accepted only when not stretching, dying or complete, so one stretch finishes
    /// before the next starts.
    /// </summary>
    private bool isDying;
    private bool isStretching;
    private bool isComplete;
    private float tween; // stretch interp variable


    private Vector3 nextCube; // next cube that we are going to stretch to
    private Vector3 prevCube;
    private Vector3 initialSize;
    private Vector3 stretchSize;
    /// <summary>
    /// Stays zero unless a raycast misses, in which case Kill pushes the body along it.
    /// </summary>
    private Vector3 fireCubeTowards; // direction to fire the cube, by setting isKinematic to false :D

    
    private GameReset reset; // ref to game manager
    private Rigidbody rb; // our rigidbody

    public void SetIsComplete()
    {
        isComplete = true;
    }

    void Awake () {
        isDying = false;
        isComplete = false;
        isStretching = false;
        nextCube = transform.position;
        prevCube = transform.position;
        initialSize = transform.localScale;
        rb = GetComponent<Rigidbody>();
        fireCubeTowards = new Vector3(0f, 0f, 0f);

        // Values below 1 are replaced with 2 after logging the error.
        if (growSpeed < 1f) {
            Debug.LogError("Grow speed must be greater than 1");
            growSpeed = 2f;
        }

        tween = 0f;

        reset = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameReset>();
    }

    void Update () {
        var inputs = GetInputVector();
        if (HasGoodInput(inputs) && !isStretching && !isDying && !isComplete) {
            FindNextPosition(inputs);
        }
    }

    void FixedUpdate()
    {
        if (isDying) {
            // Runs every physics step while dying, so the force and the reset call repeat until
            // the level reloads.
            Kill();
        } else if (transform.position != nextCube) {
            Stretch();
        }
    }

    void FindNextPosition(int[] inputs)
    {
        RaycastHit hit;
        Vector3 castDirection = new Vector3(inputs[0], inputs[1], inputs[2]).normalized; // direction to send raycast
        // Half the cube's size on the input axis, signed, so the ray starts at the face it
        // stretches from; a size of 1 on x with input -1 gives (-0.5, 0, 0).
        Vector3 triOffset = VectorUtils.TriMask(inputs, initialSize) / 2;
        Vector3 castFrom = transform.position + triOffset;
        if (Physics.Raycast(castFrom, castDirection, out hit, maxStretch, Layers.grabable)) {
            // A blocking hit neither stretches nor kills; the input is ignored.
            if (!hit.collider.CompareTag(Tags.blocking)) {
                isStretching = true;
                nextCube = hit.transform.position;
                stretchSize = GetStretchVector(nextCube, inputs);
                Debug.Log("nextCube: " + nextCube.ToString() + " stretch: " + stretchSize.ToString());
            }
        } else {
            // No grabable cube within maxStretch means a fatal fling in that direction.
            SetDying(castDirection);
        }
    }


    void SetDying(Vector3 direction)
    {
        isDying = true;
        fireCubeTowards = direction;
        Debug.Log("fire towards: " + fireCubeTowards.ToString());
    }

    void Kill()
    {
        rb.useGravity = true;
        rb.isKinematic = false;
        rb.AddForce(deathSeed * fireCubeTowards, ForceMode.VelocityChange);
        reset.StartResetTimer();
    }


    void Stretch () 
	{
        // Position uses sin(t*pi/2), easing onto the target at t=1, while scale uses sin(t*pi),
        // rising and falling back; both end where the lock step below sets them.
        float lerpVal = tween * Mathf.PI; // lerp based on f(x) = sin(x)
        transform.position = Vector3.Lerp(prevCube, nextCube, Mathf.Sin(lerpVal / 2));
        transform.localScale = Vector3.Lerp(initialSize, stretchSize, Mathf.Sin(lerpVal));

        tween += growSpeed * Time.deltaTime;

        // At lock the scale returns to initialSize and position snaps to the target, so the cube
        // appears to shrink onto the new cube.
        if (tween >= 1f) {
            Debug.Log("lock");
            tween = 0f;
            prevCube = nextCube;
            isStretching = false;
            transform.position = nextCube;
            transform.localScale = initialSize;
        }
    }

    // INPUTS
    static readonly string[] inputNames = new string[] { "Horizontal", "Vertical", "Forward/Backward" };

    int[] GetInputVector()
    {
        int[] inputs = new int[3];
        var num = 0; // number of inputs
        for (var i = 0; i < 3; i++) {
            var val = ParseFloat(Input.GetAxisRaw(inputNames[i]));
            if (val != 0) {
                inputs[i] = val;
                ++num;
            }
        }
        // Diagonal input (two or more axes) gives all zeros, which HasGoodInput rejects.
        return (num == 1) ? inputs : new int[3] { 0, 0, 0 }; // return zeros unless exactly one user input
    }

    // Return sign(float) = { 1 if f > 0, -1 if < 0, 0 if "0"}
    int ParseFloat(float val)
    {
        // Dead zone of 0.1 treats small analog values as no input.
        if (-0.1f < val && val < 0.1f)
            return 0;
        else
            return (val < 0) ? -1 : 1;
    }

    bool HasGoodInput(int[] input)
    {
        var num = 0; // number of inputs
        for (var i = 0; i < input.Length; i++) {
            if (input[i] != 0)
                ++num;
        }
        return num == 1; // return True if only one axis input
    }

    // ********************
    // *  Stretch Utils   *
    // ********************

    Vector3 GetStretchVector(Vector3 target, int[] inputs) // helper function to calculate stretch vector to glue cube to other cube
    {
        var stretch = new Vector3(1f, 1f, 1f);
        var diff = transform.position - target;
        for (int i = 0; i < 3; i++) {
            if (inputs[i] != 0) {
                // Length on the stretch axis covers the gap plus one cube; a 3-unit gap with size
                // 1 gives 4. Other axes stay 1, not initialSize.
                stretch[i] = Mathf.Abs(diff[i]) + initialSize[i];
            }
        }
        return stretch;
    }
}
