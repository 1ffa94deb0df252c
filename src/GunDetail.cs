/*
 * Holds a gun's type and the transforms marking its shot points.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunDetail : MonoBehaviour
{
    public GunTypes gunType;
    public List<Transform> shotPoints;
}
