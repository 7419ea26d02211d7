// Stands in for the Unity components the scripts use. None simulates more than the scripts read:
// Rigidbody keeps a velocity that AddForce changes, Animator keeps its parameters and its current
// state, the sound, particle, light and line components keep what they were told, and NavMeshAgent
// moves its object straight toward its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>A force acting over one physics step.</summary>
        public void AddForce(Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    /// <summary>A sphere of radius round its transform.</summary>
    public class Collider : Behaviour
    {
        public float radius = 1;
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;

        public AnimatorStateInfo(string name)
        {
            this.name = name;
        }

        public bool IsName(string name) => this.name == name;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        string state = "";

        /// <summary>Attaches a behaviour to a state, as the animator controller asset does.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            if (!behaviours.ContainsKey(stateName)) behaviours[stateName] = new List<StateMachineBehaviour>();
            behaviours[stateName].Add(behaviour);
        }

        public void Play(string stateName)
        {
            state = stateName;
            if (behaviours.TryGetValue(stateName, out List<StateMachineBehaviour> entered))
                foreach (StateMachineBehaviour b in entered) b.OnStateEnter(this, new AnimatorStateInfo(stateName), 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Light : Behaviour
    {
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = { new Material() };

        public Material material => materials[0];

        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            copy.materials = Array.ConvertAll(materials, m => new Material { color = m.color });
            return copy;
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3 start, end;

        public void SetPosition(int index, Vector3 position)
        {
            if (index == 0) start = position;
            else end = position;
        }

        public Vector3 GetPosition(int index) => index == 0 ? start : end;
    }

    /// <summary>In UnityEngine, where these scripts look for it. Switching it off drops its path.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasPath;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        public override bool enabled
        {
            get => base.enabled;
            set
            {
                hasPath &= value;
                base.enabled = value;
            }
        }

        void Update()
        {
            if (!hasPath) return;
            Vector3 way = target - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
        }
    }
}
