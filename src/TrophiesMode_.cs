/*
 * MonoBehaviour component whose only method, Main, has an empty body.
 */
using UnityEngine;

[System.Serializable()]
public class TrophiesMode_ : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
