/*
 * Empty MonoBehaviour base that part behaviours such as ShieldGen derive from.
 */
using UnityEngine;


public class PartImp : MonoBehaviour {
}
