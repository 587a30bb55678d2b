using System;

namespace SellaRix.Implement
{
    /// <summary>
    /// Clase generada para crear la sección a administrar
    /// </summary>
    public class SectionFactory
    {
        /// <summary>
        /// Crear la Administración de la Sección indicada
        /// </summary>
        /// <param name="type">Tipo de la sección que se desea Administrar</param>
        /// <returns>Administrador de la Sección indicada</returns>
        public ISectionManager Create(Type type)
        {
            return (Activator.CreateInstance((Activator.CreateInstance(type) as ISection).GetSectionManager())) as ISectionManager;
        }

    }
}
