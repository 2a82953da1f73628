/*
 * Empty MonoBehaviour; it adds no fields or behaviour of its own.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
}
