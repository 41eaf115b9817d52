using System;
using Trimble.Ssi.Interfaces.Vision.Camera;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>Keeps data, such as capture parameters, per camera and per type.</summary>
    public interface ICameraDataRepository
    {
        void AddData<TParameter>(object data, ICamera camera);

        void AddOrReplace(object data, ICamera camera);

        void ClearCaptureParameters(ICamera camera);

        TParameter GetData<TParameter>(ICamera camera) where TParameter : class;

        object GetData(Type type, ICamera camera);
    }
}
