/*
 * Plain data asset describing a circular portal by its center, normal and radius, plus two bubble
 * positions.
 */
using UnityEngine;

public class Portal : ScriptableObject
{
    [SerializeField]
    public Vector3 center = new Vector3();
    public Vector3 normal = new Vector3();
    public float radius = 0;
    public Vector3 bubble1Position = new Vector3();
    public Vector3 bubble2Position = new Vector3();

}
