/*
 * Static helpers for per-axis vector math: turning signed int or float values into -1/0/1 masks,
 * scaling a vector by such a mask, clamping per component, picking the largest-magnitude axis, and
 * testing whether exactly one axis is nonzero.
 */
using UnityEngine;


public class VectorUtils
{

    // triMask - multiply each component of vec by the sign of corresponding ints in mask
    public static Vector3 TriMask(int[] mask, Vector3 vec)
    {
        // Example: mask {0,-1,0} and vec (2,4,6) give (0,-4,0).
        return new Vector3(mask[0] * vec.x, mask[1] * vec.y, mask[2] * vec.z);
    }

    // triMask convert float vector to int mask, and then multiply
    public static Vector3 TriMask(Vector3 mask, Vector3 vec, float thrs = 0.1f)
    {
        // Values within thrs of zero count as zero, e.g. (0.05,-3,0) gives {0,-1,0}.
        var intMask = MakeTriMask(mask, thrs);
        return TriMask(intMask, vec);
    }

    // convert int mask to signs
    public static int[] MakeTriMask(int[] mask)
    {
        int[] mask2 = new int[3];
        for (var i = 0; i < 3; i++) {
            // Any positive value maps to 1, negative to -1, zero stays 0.
            mask2[i] = (mask[i] != 0) ? (mask[i] >= 0) ? 1 : -1 : 0;
        }
        return mask2;
    }

    public static int[] MakeTriMask(Vector3 mask, float thrs = 0.1f) // float mask, make tri mask
    {
        int[] mask2 = new int[3];
        for (var i = 0; i < 3; i++) {
            if (-1f * thrs < mask[i] && mask[i] < thrs)
                mask2[i] = 0;
            else if (mask[i] < 0f)
                mask2[i] = -1;
            else
                mask2[i] = 1;
        }
        return mask2;

    }

    public static Vector3 Clamp(Vector3 inVec, Vector3 min, Vector3 max)
    {
        var output = new Vector3(0f, 0f, 0f);
        for (var i = 0; i < 3; i++) {
            output[i] = Mathf.Clamp(inVec[i], min[i], max[i]); 
        }
        return output;
    }

    public static int FindMajorAxis(Vector3 diff)
    {
        int axis = -1;
        float max = 0f;
        for (int i = 0; i < 3; i++) {
            // Strict comparison keeps the first axis on ties, and an all-zero vector returns -1.
            if (diff[i] > max || -1f * diff[i] > max) {
                axis = i;
                max = Mathf.Abs(diff[i]);
            }
        }
        return axis;
    }

    public static bool IsCardinal(Vector3 vec, float thrs = 0.1f)
    {
        int numOver = 0;
        for (var i = 0; i < 3; i++) {
            bool isUnderThrs = (-1f * thrs < vec[i]) && (vec[i] < thrs);
            if (!isUnderThrs) {
                ++numOver;
            }
        }
        // True only when exactly one component lies outside the threshold band.
        return numOver == 1;
    }
}
