using System.Runtime.Serialization;

namespace SaciEntities.Sessions
{
    /// <summary>
    /// Tipo de aplicacion que abre la sesion
    /// </summary>
    [DataContract]
    public enum Type
    {
        [EnumMember] Unknown,
        [EnumMember] root,
        /// <summary>Usuario interno del cargador de servicios: se autentica como root</summary>
        [EnumMember] Client = root,
        [EnumMember] service,
        [EnumMember] documentalAdmin,
        [EnumMember] WF,
        [EnumMember] GAdmin,
        [EnumMember] IntegrityCav,
        [EnumMember] integratedServices,
        [EnumMember] viewer,
        [EnumMember] add,
        [EnumMember] OnLineService,
        [EnumMember] Accounting,
        [EnumMember] SACiWeb,
        [EnumMember] DesktopService,
        [EnumMember] Commercial,
        [EnumMember] RRHH,
        [EnumMember] CFD,
        [EnumMember] Security
    }
}
