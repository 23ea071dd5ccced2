// Stand-in for Unity's Animator: no state machine; keeps the parameters.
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

        public void SetTrigger(string name) => Set(name, 1f);
        public void SetInteger(string name, int value) => Set(name, value);
        public int GetInteger(string name) => (int)Get(name);

        /// <summary>
        /// An unknown name adds a parameter here, where Unity warns that the parameter does not
        /// exist.
        /// </summary>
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
