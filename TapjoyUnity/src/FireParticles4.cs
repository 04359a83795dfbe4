using UnityEngine;
[System.Serializable]
public partial class FireParticles4 : MonoBehaviour
{
    public FireParticles4() {}
    public void Update()
    {
        RaycastHit _5hit4;

        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // Only surfaces within 200 units spawn a clone; clicks on empty space or farther
            // surfaces do nothing.
            if(Physics.Raycast(ray, out _5hit4,  200 ))
            {
                GameObject clone;
                clone = (GameObject)Instantiate(ParticleA, _5hit4.point, Quaternion.identity);
                Destroy(clone, 12);
            }
        }
    }
    public void Main() {}
}
