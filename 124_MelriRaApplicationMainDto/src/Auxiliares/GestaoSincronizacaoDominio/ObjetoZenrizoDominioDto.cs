/*
 * Holds one synchronization record for a fiscal document: identifiers, number, date, model code,
 * access key, local and API status codes with their descriptions, and a sync flag. Each string
 * property has a backing field that starts as string.Empty, so a fresh instance never returns null
 * for them unless null is assigned. Every property is virtual so the null-object subclass can
 * override the getters. SincronizadoToText and ModeloToText are computed on each read from
 * Sincronizado and Modelo.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio
{
    /// <summary>
    /// Lets DataContract-based serializers accept the ObjetoZenrizoDominioDtoNull subclass wherever
    /// this type is declared.
    /// </summary>
    [KnownType(typeof(ObjetoZenrizoDominioDtoNull))]
    public class ObjetoZenrizoDominioDto
    {
        private string id = string.Empty;
        public virtual string Id 
        { 
            get { return id; }
            set { id = value; } 
        }
        public virtual bool Sincronizado { get; set; }
        
        private string referencia = string.Empty;
        public virtual string Referencia 
        { 
            get { return referencia; }
            set { referencia = value; }
        }

        public virtual long Numero { get; set; }
        /// <summary>
        /// MinValue marks a record whose date was never assigned.
        /// </summary>
        public virtual System.DateTime Data { get; set; } = System.DateTime.MinValue;

        private string modelo = string.Empty;
        public virtual string Modelo 
        { 
            get { return modelo; }
            set { modelo = value; } 
        }

        private string chaveAcesso = string.Empty;
        public virtual string ChaveAcesso 
        { 
            get { return chaveAcesso; }
            set { chaveAcesso = value; } 
        }

        private string idDominio = string.Empty;
        public virtual string IdDominio 
        { 
            get { return idDominio; }
            set { idDominio = value; } 
        }

        private string codigoStatus = string.Empty;
        public virtual string CodigoStatus 
        { 
            get { return codigoStatus; }
            set { codigoStatus = value; }
        }

        private string descricaoStatus = string.Empty;
        public virtual string DescricaoStatus 
        { 
            get { return descricaoStatus; }
            set { descricaoStatus = value; } 
        }

        /// <summary>
        /// New records start as AguardandoEnvio until a caller changes the status.
        /// </summary>
        public virtual StatusObjetoZenrizoDominio StatusObjetoZenrizoDominio { get; set; } = StatusObjetoZenrizoDominio.AguardandoEnvio;

        /// <summary>
        /// Stored separately from the enum and not derived from it here, so callers must keep the
        /// two consistent.
        /// </summary>
        private string statusObjetoZenrizoDominioToText = string.Empty;
        public virtual string StatusObjetoZenrizoDominioToText 
        { 
            get { return statusObjetoZenrizoDominioToText; }
            set { statusObjetoZenrizoDominioToText = value; } 
        }

        private string codigoStatusApi = string.Empty;
        public virtual string CodigoStatusApi 
        { 
            get { return codigoStatusApi; }
            set { codigoStatusApi = value; } 
        }

        private string descricaoStatusApi = string.Empty;
        public virtual string DescricaoStatusApi 
        { 
            get { return descricaoStatusApi; }
            set { descricaoStatusApi = value; } 
        }

        /// <summary>
        /// Any false value, including the default, shows "NÃO".
        /// </summary>
        public virtual string SincronizadoToText { get { return Sincronizado == false ? "NÃO" : "SIM"; } }
        public virtual string ModeloToText { get { return RetornarModelo(Modelo); } }

        /// <summary>
        /// Maps a model code to its document label, for example "57" gives "CT-e". Any unlisted
        /// value, including an empty Modelo, falls to the default.
        /// </summary>
        public string RetornarModelo(string modelo)
        {
            switch (modelo)
            {
                case "55": return "NF-e";
                case "65": return "NFC-e";
                case "57": return "CT-e";
                case "67": return "CT-e OS";
                case "58": return "MDF-e";
                case "59": return "CF-e";
                // An empty or unknown code is reported as "Parcelas", not as an error.
                default: return "Parcelas";
            }
        }
    }
}
