/*
 * Empty component that MarketShow looks up to play its Show tween.
 */
using UnityEngine;


public class Market : MonoBehaviour
{
}
