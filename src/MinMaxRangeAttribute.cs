using UnityEngine;

/// <summary>
/// Attribute used to make a float or int variable in a script be restricted to a specific minimum and maximum values.
/// </summary>
public class MinMaxRangeAttribute : PropertyAttribute
{
    /// <summary>
    /// This class only stores the limits. It neither applies them nor requires minLimit to be below
    /// maxLimit.
    /// </summary>
    public float minLimit;
    public float maxLimit;

    /// <summary>
    /// Attribute used to make a float or int variable in a script be restricted to a specific minimum and maximum values.
    /// </summary>
    /// <param name="minLimit">The minimum limit.</param>
    /// <param name="maxLimit">The maximum limit.</param>
    public MinMaxRangeAttribute(float minLimit,float maxLimit)
    {
        this.minLimit = minLimit;
        this.maxLimit = maxLimit;
    }

}
