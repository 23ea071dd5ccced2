// Stand-in for Unity's Animator: no state machine; keeps the parameters and the last state played so tests can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [Serializable]
        private struct Parameter
        {
            public string name;
            public float value;
        }

        // A list of structs, so a clone gets its own copy.
        private List<Parameter> parameters = new List<Parameter>();
        private RuntimeAnimatorController m_Controller;

        public float speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        // Not Unity API: the state named by the last Play call.
        public string lastPlayedState { get; private set; }

        public void SetTrigger(string name) => Set(name, 1f);
        public void ResetTrigger(string name) => Set(name, 0f);
        public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f);
        public bool GetBool(string name) => Get(name) != 0f;
        public void SetInteger(string name, int value) => Set(name, value);
        public int GetInteger(string name) => (int)Get(name);
        public void SetFloat(string name, float value) => Set(name, value);
        public float GetFloat(string name) => Get(name);

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            lastPlayedState = stateName;
        }

        private void Set(string name, float value)
        {
            int i = parameters.FindIndex(p => p.name == name);
            Parameter parameter = new Parameter { name = name, value = value };
            if (i < 0)
            {
                parameters.Add(parameter);
            }
            else
            {
                parameters[i] = parameter;
            }
        }

        private float Get(string name)
        {
            int i = parameters.FindIndex(p => p.name == name);
            return i < 0 ? 0f : parameters[i].value;
        }
    }
}
