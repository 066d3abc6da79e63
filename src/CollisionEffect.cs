/*
 * Keeps a pool of particle systems created from the prefab in Awake and plays the next one in turn
 * wherever an object tagged "Player" hits this object's collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;
    private int id;

    [SerializeField]
    private int maxParticlesCount = 1;

    List<ParticleSystem> particles = new List<ParticleSystem>();
    private Vector3 position = Vector3.zero;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag.Equals("Player"))
        {
            // The effect goes to the first contact point, set to z = -1, and points along that
            // contact's normal.
            position = coll.contacts[0].point;
            position.z = -1f;
            particles[id].transform.position = position;
            particles[id].Play();
            particles[id].transform.up = coll.contacts[0].normal;
            id++;
            // The index wraps around the pool, so with three particle systems hits use 0, 1, 2, 0,
            // and so on.
            if (id >= particles.Count)
            {
                id = 0;
            }
        }
    }
    private void Awake()
    {
        for (int i = 0; i < maxParticlesCount; i++)
        {
            var obj = Instantiate(prefab);
            obj.transform.parent = gameObject.transform;
            particles.Add(obj.GetComponent<ParticleSystem>());
        }
    }
}
