/*
 * Leaf element type: BaseWindow.Init puts every child that isn't a Dialog into its control list as
 * a Control.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Control : BaseWindow 
{
}
