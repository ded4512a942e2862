/*
 * Abstract base for edit-mode tools driven by a PathCreator. TriggerUpdate forwards to the
 * subclass's PathUpdated, path reads the creator's current path, and onDestroyed is raised when
 * the component is destroyed.
 */
using System;
using UnityEngine;

namespace PathCreation.Examples
{
    // Base class for scene placement tools (e.g. PathPlacer, RoadMeshCreator)
    [ExecuteInEditMode]
    public abstract class PathSceneTool : MonoBehaviour
    {

        public PathCreator pathCreator;
        public bool autoUpdate = true;

        protected VertexPath path
        {
            get
            {
                return pathCreator.path;
            }
        }

        public event Action onDestroyed;

        public void TriggerUpdate()
        {
            PathUpdated();
        }

        protected abstract void PathUpdated();
        protected virtual void OnDestroy()
        {
            if (onDestroyed != null)
            {
                onDestroyed();
            }
        }

    }
}
