/*
 * Stores one object per type key for each camera, creating a camera's inner dictionary on first
 * write. AddData keys by its type argument and rejects a second entry under the same key.
 * AddOrReplace keys by the data's runtime type and overwrites. Lookups match every key assignable
 * to the requested type, so an interface finds an entry stored under a class. More than one match
 * makes SingleOrDefault throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    internal class CameraDataRepository : ICameraDataRepository
    {
        /// <summary>
        /// Cameras are told apart by ICamera's own equality.
        /// </summary>
        private readonly Dictionary<ICamera, Dictionary<Type, object>> _cameraDataStore = new Dictionary<ICamera, Dictionary<Type, object>>();

        public void AddData<TParameter>(object data, ICamera camera)
        {
            Dictionary<Type, object> currentCameraStore;
            if (!_cameraDataStore.TryGetValue(camera, out currentCameraStore))
            {
                currentCameraStore = new Dictionary<Type, object>();
                _cameraDataStore.Add(camera, currentCameraStore);
            }

            // The key is TParameter, not data's runtime type, so AddData<ICaptureParameter>(x)
            // stores x under the interface.
            if (currentCameraStore.Any(p => p.Key == typeof (TParameter)))
                throw new ArgumentException(string.Format("Repository already contains an data of type '{0}'", data.GetType()));

            currentCameraStore.Add(typeof(TParameter), data);
        }

        public void AddOrReplace(object data, ICamera camera)
        {
            Dictionary<Type, object> currentCameraStore;
            if (!_cameraDataStore.TryGetValue(camera, out currentCameraStore))
            {
                currentCameraStore = new Dictionary<Type, object>();
                _cameraDataStore.Add(camera, currentCameraStore);
            }

            if (currentCameraStore.Any(p => p.Key == data.GetType()))                        
                currentCameraStore.Remove(data.GetType());            
            
            // An entry for the same camera stored by AddData under an interface or base type
            // stays; both then match that type in GetData.
            currentCameraStore.Add(data.GetType(), data);
        }

        public void ClearCaptureParameters(ICamera camera)
        {
            Dictionary<Type, object> currentCameraStore;
            if (!_cameraDataStore.TryGetValue(camera, out currentCameraStore))
                return;

            var captureParameterType = typeof (ICaptureParameter);
            // The keys are copied into a list first, because removing from a dictionary while
            // enumerating it throws.
            List<Type> parametersTypes = currentCameraStore.Where(pair => captureParameterType.IsAssignableFrom(pair.Key))
                .Select(pair => pair.Key)
                .ToList();

            foreach (Type parameterType in parametersTypes)            
                currentCameraStore.Remove(parameterType);            
        }

        public TParameter GetData<TParameter>(ICamera camera) where TParameter : class
        {
            Dictionary<Type, object> currentCameraStore;
            // An unknown camera gives null, the same as a missing entry.
            if (!_cameraDataStore.TryGetValue(camera, out currentCameraStore))
                return null;

            // Example: a value stored by AddOrReplace under class C implementing ICaptureParameter
            // is found by GetData<ICaptureParameter>. The "as" gives null if the value is not a
            // TParameter.
            return currentCameraStore.Where(kv => typeof (TParameter).IsAssignableFrom(kv.Key))
                .Select(kv => kv.Value)
                .SingleOrDefault() as TParameter;
        }

        public object GetData(Type type, ICamera camera)
        {
            Dictionary<Type, object> currentCameraStore;
            if (!_cameraDataStore.TryGetValue(camera, out currentCameraStore))
                return null;

            // Same matching as the generic overload, but the value is returned uncast.
            return currentCameraStore.Where(kv => type.IsAssignableFrom(kv.Key))
                .Select(kv => kv.Value)
                .SingleOrDefault();
        }
    }
}
