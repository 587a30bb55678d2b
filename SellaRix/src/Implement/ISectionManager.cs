namespace SellaRix.Implement
{
    using System.Collections.Generic;

    /// <summary>
    /// Clase que Administra los datos de la sección del archivo .Config
    /// </summary>
    public interface ISectionManager
    {
        /// <summary>
        /// Nombre de la Sección
        /// </summary>
        string Name { get; set; }
 
        /// <summary>
        /// Carga la Sección al Administrador
        /// </summary>
        /// <param name="section">Sección que se administrará</param>
        void LoadSection(ISection section);

        /// <summary>
        /// Obtiene el valor de la sección a través de una llave y carga el entry completo
        /// (key, value, healt)
        /// </summary>
        /// <param name="key">Nombre de la llave que se desea obtener el valor</param>
        /// <returns>Entry con la información solicitada</returns>
        entry GetEntryValue(string key);

        /// <summary>
        /// Obtiene el valor de la sección a través de una llave
        /// </summary>
        /// <param name="key">Nombre de la llave que se desea obtener el valor</param>
        /// <returns>Objeto en particular</returns>
        object GetValue(string key);

        /// <summary>
        /// Establece on carga la configuración de las llaves y valores en la sección indicada
        /// </summary>
        /// <param name="values">Lista de llaves y valores que se desean cargar en la sección</param>
        void SetValues(Dictionary<string, object> values);

        /// <summary>
        /// Establece on carga la configuración de la llave y valor en la sección indicada
        /// </summary>
        /// <param name="keyName">key que se desea cargar en la sección</param>
        /// <param name="value">valor que se desea cargar en la sección</param>
        void SetValue(string keyName, string value);

        /// <summary>
        /// Obtiene el valor de todas las llaves de la sección
        /// </summary>
        /// <returns>Lista de llaves y valores de la sección</returns>
        Dictionary<string, object> GetValues();

        /// <summary>
        /// Carga la sección desde un archivo .config a la clase manejadora de sección
        /// </summary>
        /// <param name="fileName">Ruta del archivo .Config</param>
        void LoadSectionFromFile(string fileName);

        /// <summary>
        /// Realiza la escritura sobre el archivo .Config de la sección corresponeiente al ConfigurationManager
        /// </summary>
        /// <param name="fileName">Archivo .Config</param>
        void WriteSectionToFile(string fileName);

        /// <summary>
        /// Le indicamos la ubicación del archivo a cargar, con el fin de eliminar los cambios en memoria y cargar
        /// nuevamente los datos proveniente del archivo
        /// </summary>
        /// <param name="fileName">Ubicación del archivo .Config</param>
        void ReloadFile(string fileName);

        /// <summary>
        /// Obtiene el valor de la llave indicada
        /// </summary>
        /// <param name="key">Llave que se desea obtener su valor</param>
        /// <returns>Valor de la llave indicada</returns>
        string GetValueToString(string key);
    }
}
