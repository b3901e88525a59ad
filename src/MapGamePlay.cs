/*
 * Exposes map edge and ground colliders plus start and end points as inspector fields; Start does
 * nothing.
 */
using UnityEngine;

public class MapGamePlay : MonoBehaviour
{
    [SerializeField]
    public EdgeCollider2D[] _Left, _Right, _Direction;

    [SerializeField]
    public BoxCollider2D _Ground;

    [SerializeField]
    public Transform pointStart, pointEnd;


    void Start()
    {
    }
}
