using UnityEngine;

public class MathUtil {

    /// <summary>True with the probability p (0 to 1).</summary>
    public static bool Chance (float p) {
        return Random.value < p;
    }

    /// <summary>One of the entries, each as likely.</summary>
    public static int ChooseEqual (int[] values) {
        return values[Random.Range (0, values.Length)];
    }
}
