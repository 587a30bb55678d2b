using System;
using System.Collections.Generic;
using SellaRix.Implement;

namespace SellaRix.Entities
{
    /// <summary>
    /// Clase que agrupa las secciones de configuración de un componente
    /// </summary>
    public class ComponentConfiguration
    {
        /// <summary>
        /// Administrador de las secciones
        /// </summary>
        public List<ISectionManager> SectionManagers { get; set; }

        /// <summary>
        /// Nombre del componente
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Nombre del Archivo de Configuración con Extensión .config
        /// </summary>
        public string FileLocation { get; set; }
    }
}
