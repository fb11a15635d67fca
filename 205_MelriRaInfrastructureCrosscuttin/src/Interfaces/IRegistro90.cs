/*
 * Declares the fields of a Sintegra type 90 totalizer record; it declares no base interface, and
 * every member is read-write.
 */
using MelriRa.Infrastructure.Crosscutting.File;
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces {
    public interface IRegistro90 {

        string Cgcmf {
            get;
            set;
        }

        string InscricaoEstadual {
            get;
            set;
        }

        string TipoASerTotalizado {
            get;
            set;
        }

        /// <summary>
        /// The two counts are integers, while the identifiers and totalized type are strings.
        /// </summary>
        int TotalDeRegistros {
            get;
            set;
        }

        int NumeroDeRegistrosTipo90 {
            get;
            set;
        }
    }
}
