/*
 * A toggled object that adds nothing to what ToggledObjectBase already does.
 */
using UnityEngine;


public class FirePlatform : ToggledObjectBase {
}
