/*
 * Declares an empty class G5_BMC with no fields or methods.
 */
using UnityEngine;

public class G5_BMC
{

}
