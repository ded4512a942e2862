// Stand-in for the Input System's action assets: InputActionAsset.FromJson reads the name, the maps
// with their actions, and the control schemes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public interface IInputActionCollection : IEnumerable<InputAction>
    {
        InputBinding? bindingMask { get; set; }
        ReadOnlyArray<InputDevice>? devices { get; set; }
        ReadOnlyArray<InputControlScheme> controlSchemes { get; }
        bool Contains(InputAction action);
        void Enable();
        void Disable();
    }

    public class InputAction
    {
        public string name;
        public bool enabled;
    }

    public struct InputBinding
    {
        public string groups;
    }

    public struct InputControlScheme
    {
        public string name;
    }

    public class InputActionAsset : ScriptableObject, IInputActionCollection
    {
        List<InputAction> actions = new List<InputAction>();
        /// <summary>
        /// Stored but never applied: a binding mask or device list filters nothing here, while the
        /// Input System restricts bindings by them.
        /// </summary>
        public InputBinding? bindingMask { get; set; }
        public ReadOnlyArray<InputDevice>? devices { get; set; }
        public ReadOnlyArray<InputControlScheme> controlSchemes { get; private set; }

        public static InputActionAsset FromJson(string json)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            InputActionAsset asset = CreateInstance<InputActionAsset>();
            asset.name = root.GetProperty("name").GetString();
            // Only names are read here; bindings, action types and interactions in the JSON are
            // dropped, which the Input System would build.
            foreach (JsonElement map in root.GetProperty("maps").EnumerateArray())
            {
                foreach (JsonElement action in map.GetProperty("actions").EnumerateArray())
                {
                    asset.actions.Add(new InputAction { name = map.GetProperty("name").GetString() + "/" + action.GetProperty("name").GetString() });
                }
            }
            asset.controlSchemes = new ReadOnlyArray<InputControlScheme>(root.GetProperty("controlSchemes").EnumerateArray()
                .Select(s => new InputControlScheme { name = s.GetProperty("name").GetString() }).ToArray());
            return asset;
        }

        public bool Contains(InputAction action) => actions.Contains(action);
        public IEnumerator<InputAction> GetEnumerator() => actions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Enable() => actions.ForEach(a => a.enabled = true);
        public void Disable() => actions.ForEach(a => a.enabled = false);
    }
}

namespace UnityEngine.InputSystem.Utilities
{
    public struct ReadOnlyArray<T> : IEnumerable<T>
    {
        readonly T[] items;

        public ReadOnlyArray(T[] items)
        {
            this.items = items;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(items ?? new T[0])).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
