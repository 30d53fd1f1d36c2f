/*
 * On Awake, sets the Animator's random parameter to 1, 2 or 3.
 */
using UnityEngine;

public class SetAnimalAnimation : MonoBehaviour
{

    private void Awake()
    {
        GetComponent<Animator>().SetInteger("random", Random.Range(1, 4));
    }
}
