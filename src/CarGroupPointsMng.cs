/*
 * Derives from GroupPointsMng and adds no members, so it behaves exactly as its base class.
 */
using UnityEngine;

public class CarGroupPointsMng : GroupPointsMng
{
}
