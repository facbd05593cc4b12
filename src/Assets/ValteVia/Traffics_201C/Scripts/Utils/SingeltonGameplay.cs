/*
 * Adds nothing: its Instance is the SingeltonBase<T>.Instance field itself.
 */
using UnityEngine;

public class SingeltonGameplay<T> : SingeltonBase<T> where T : MonoBehaviour
{
}
