using System;
using System.Linq;

namespace DSLCommon
{
    /// <summary>
    /// Permiso (guid de la funcionalidad) que el servicio de seguridad autoriza para una operacion
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FeatureAttribute : Attribute
    {
        public FeatureAttribute(string guidFeature)
        {
            GuidFeature = guidFeature;
        }

        public string GuidFeature { get; private set; }
    }

    public static class GuidFeatureAttribute
    {
        /// <summary>
        /// El guid del permiso de los atributos de una operacion
        /// </summary>
        public static string Get(object[] attributes)
        {
            return attributes.OfType<FeatureAttribute>().Select(f => f.GuidFeature).FirstOrDefault();
        }
    }
}
