/*
 * Subclass of DebugBase that adds no members of its own.
 */
using UnityEngine;

public class DebugRequestDisplay : DebugBase
{
}
