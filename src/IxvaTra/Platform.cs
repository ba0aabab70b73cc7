/*
 * Declares an empty Platform class with no members.
 */
using UnityEngine;

namespace IxvaTra
{
	public class Platform
	{

	}
}
