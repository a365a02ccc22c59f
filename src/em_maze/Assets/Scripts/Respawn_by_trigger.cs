using UnityEngine;

/// <summary>
/// Спавн врагов после нулевого триггера
/// </summary>
public class Respawn_by_trigger : MonoBehaviour {

    public GameObject spawnPozition_1; //позиция сброса для объекта 1
    public GameObject spawnPozition_2; //позиция сброса для объекта 2

    public GameObject zombiePrefab; //врага для сброса необходимо проставить его префаб

    void OnTriggerEnter(Collider other)
    {
		if(other.tag == "Soldier")
        {
            //Создание врага в позиции спавна1 в позиции спавна2
            Instantiate(zombiePrefab, spawnPozition_1.transform.position, spawnPozition_1.transform.rotation);
            Instantiate(zombiePrefab, spawnPozition_2.transform.position, spawnPozition_2.transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
