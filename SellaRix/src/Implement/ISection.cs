namespace SellaRix.Implement
{
    using System;

    /// <summary>
    /// Interface encargada de Cargar el manejador de sección y por defecto la sección que se desea Administrar
    /// </summary>
    public interface ISection
    {
        /// <summary>
        /// Cargar la classe para Administrar la sección
        /// </summary>
        /// <returns>Tipo de la clase que Administra la sección</returns>
        Type GetSectionManager();

        /// <summary>
        /// Cargar la Sección, luego esta se envía al manejador de sección con el nombre correspondiente
        /// </summary>
        /// <returns>Tipo de Sección a Administrar</returns>
        Type GetConfigurationSection();

    }
}
