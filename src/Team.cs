/*
 * Team labels stored as integers, with zero meaning no team chosen.
 */
using UnityEngine;

enum Team
{
	Undeclared = 0,
	Red = 1,
	Blue = 2
}
