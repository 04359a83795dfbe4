/*
 * On left click, spawns ParticleA where a ray from the main camera through the cursor hits a
 * collider within 200 units.
 */
using UnityEngine;
[System.Serializable]
public partial class FireParticles4 : MonoBehaviour
{
    public void Update()
    {
        RaycastHit hit;

        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if(Physics.Raycast(ray, out hit,  200 ))
            {
                GameObject clone = (GameObject)Instantiate(ParticleA, hit.point, Quaternion.identity);
                // Each clone is destroyed 12 seconds after spawning.
                Destroy(clone, 12);
            }
        }
    }
}
