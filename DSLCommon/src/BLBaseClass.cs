using System.Collections.Generic;

namespace DSLCommon
{
    /// <summary>
    /// Resultado de una regla de negocio: los codigos o mensajes de error y de advertencia que encontro
    /// </summary>
    public class BLBaseClass
    {
        public List<string> Errors { get; set; } = new List<string>();

        public List<string> Warnings { get; set; } = new List<string>();

        public void AddError(string error)
        {
            Errors.Add(error);
        }

        public void AddWarning(string warning)
        {
            Warnings.Add(warning);
        }
    }
}
