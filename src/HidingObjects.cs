/*
 * Reveals a set of object pairs one after another, with particle effects, and can undo it. The
 * most recently enabled instance is the target of the static IsVisible setter. Setting it to true
 * starts a coroutine that waits timeWaitInStart and then goes through each changeable pair: it
 * activates the pair's hiding object, destroys its showing object and, where the pair allows it,
 * plays the next particle system at the pair's position. The coroutine pauses deltaTime between
 * pairs and finally instantiates lastUIPrefab. Setting it to false stops that coroutine and
 * deactivates the hiding objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class HidingObjects : MonoBehaviour
{
    [SerializeField] private HidingObjectPair[] pairs;

    [SerializeField] private ParticleSystem[] particles;

    /// <summary>
    /// Because this field is private and not marked SerializeField, Unity does not serialize it, so
    /// the wait stays at its initializer value of 3 seconds.
    /// </summary>
    [Header("Время ожидания в начале")]
    private float timeWaitInStart = 3;

    /// <summary>
    /// Starts at -1 so the first read of NextParticleSystem returns index 0.
    /// </summary>
    private int particleNumber = -1;

    [SerializeField] private float deltaTime;

    [SerializeField] private GameObject lastUIPrefab;

    /// <summary>
    /// Each read advances the index and wraps to 0 past the end, so three systems give 0, 1, 2, 0.
    /// An empty or null array returns null.
    /// </summary>
    private ParticleSystem NextParticleSystem
    {
        get
        {
            if (particles != null && particles.Length > 0)
            {
                particleNumber++;
                if (particleNumber >= particles.Length)
                {
                    particleNumber = 0;
                }
                return particles[particleNumber];
            }
            else
            {
                return null;
            }
        }
    }


    void Awake()
    {
        // Drops null entries once so the round robin never hands out a missing system. The loop
        // reads particles directly, so the array must be assigned.
        ClearNullParticles();
    }

    void OnEnable()
    {
        // Only the most recently enabled instance is reachable through IsVisible, and disabling
        // any instance clears the reference.
        i = this;
    }
    void OnDisable()
    {
        i = null;
    }

    private static HidingObjects i;
    /// <summary>
    /// Write-only. With no enabled instance, an assignment does nothing.
    /// </summary>
    public static bool IsVisible
    {
        set
        {
            if (i != null)
            {
                if (value)
                {
                    i.IsShowingMethod();
                }
                else
                {
                    i.IsHidingMethod();
                }
            }
        }
    }
    private IEnumerator IsVisibleCoroutine()
    {
        yield return new WaitForSeconds(timeWaitInStart);
        // One system is taken ahead and is replaced only after it has played, so pairs without
        // particles don't use up systems.
        var tempParticleSystem = NextParticleSystem;
        foreach (HidingObjectPair pair in pairs)
        {
            if (pair.CanChange)
            {
                pair.IsVisible = true;
                if (tempParticleSystem != null)
                {
                    if (pair.UseParticles && !pair.IsEmptyPosition)
                    {
                        var position = pair.Position;
                        // Keeps the particle system's own depth and takes only x and y from the
                        // pair.
                        position.z = tempParticleSystem.gameObject.transform.position.z;
                        tempParticleSystem.gameObject.transform.position = position;
                        tempParticleSystem.Play();
                        tempParticleSystem = NextParticleSystem;
                    }
                }

                // The pause follows every changeable pair, including the last one, so lastUIPrefab
                // appears deltaTime after the final pair. Unchangeable pairs add no pause.
                yield return new WaitForSeconds(deltaTime);
            }
        }
        if (lastUIPrefab != null)
        {
            Instantiate(lastUIPrefab);
        }
    }
    
    [ContextMenu("Show")]
    void IsShowingMethod()
    {
        // Started by name so IsHidingMethod can stop it by the same name. Each call starts another
        // copy, and stopping by name ends all of them.
        StartCoroutine("IsVisibleCoroutine");
    }

    [ContextMenu("Hide")]
    void IsHidingMethod()
    {
        // Stopping first keeps a running reveal from reactivating pairs after they are hidden.
        this.StopCoroutine("IsVisibleCoroutine");
        foreach (HidingObjectPair pair in pairs)
        {
            if (pair.CanChange)
            {
                pair.IsVisible = false;
            }
        }
    }

    [System.Serializable]
    public class HidingObjectPair {
        [SerializeField] private GameObject hiding;
        [SerializeField] private GameObject showing;

        private enum ParticlePosition {UseHidingPosition, UseShowingPosition}

        [SerializeField] private ParticlePosition particlePosition;
        [SerializeField] private bool checkObjectsNotNull;
        [SerializeField] private bool useParicles = true;

        /// <summary>
        /// Any assignment, true or false, destroys showing. The value only decides whether hiding
        /// is activated or deactivated.
        /// </summary>
        public bool IsVisible
        {
            set
            {
                if (hiding != null)
                {
                    hiding.SetActive(value);
                }
                if (showing != null)
                {
                    UnityEngine.Object.Destroy(showing);
                }
            }
        }


        public bool CanChange
        {
            get
            {
                // With checkObjectsNotNull off, every pair counts as changeable. With it on, both
                // objects must be assigned.
                return !checkObjectsNotNull || (hiding != null && showing != null);
            }
        }

        public Vector3 Position
        {
            // Reads the chosen object's transform directly, so IsEmptyPosition has to be checked
            // first, as the reveal coroutine does.
            get { return particlePosition == ParticlePosition.UseHidingPosition ? hiding.transform.position : showing.transform.position; }
        }

        public bool IsEmptyPosition
        {
            get { return particlePosition == ParticlePosition.UseHidingPosition ? hiding == null : showing == null; }
        }

        public bool UseParticles
        {
            get
            {
                return useParicles;
            }
        }
    }

    /// <summary>
    /// Copies the non-null entries into a new array, keeping their order.
    /// </summary>
    private void ClearNullParticles()
    {
        var list = new List<ParticleSystem>();
        foreach (ParticleSystem target in particles)
        {
            if (target != null)
            {
                list.Add(target);
            }
        }
        particles = list.ToArray();
    }
}
