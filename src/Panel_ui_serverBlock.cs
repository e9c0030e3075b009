/*
 * Empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;
public class Panel_ui_serverBlock : MonoBehaviour
{
}
