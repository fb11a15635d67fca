/*
 * Holds one accounting-panel document row for display and data-contract serialization. It keeps
 * raw values: sync flag, reference, number, date, model code, access key and status. Read-only
 * ...ToText properties turn those values into screen text. ModeloToText passes Modelo through
 * RetornarModelo, StatusObjetoZenrizoContabilToText asks HelperEnum for the status description,
 * and SincronizadoToText maps the flag to SIM or NÃO. Every property is virtual so that
 * ObjetoZenrizoContabilDtoNull can replace the values with fixed ones.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept ObjetoZenrizoContabilDtoNull wherever this type
    /// is declared, so a null-object instance can travel in its place.
    /// </summary>
    [KnownType(typeof(ObjetoZenrizoContabilDtoNull))]
    public class ObjetoZenrizoContabilDto
    {
        public virtual Boolean Sincronizado { get; set; }

        /// <summary>
        /// Strings start as String.Empty, and the setters throw ArgumentNullException on null, so
        /// Referencia, Modelo and ChaveAcesso never read as null; to clear one, callers must assign
        /// an empty string.
        /// </summary>
        private String referenciaField = String.Empty;
        public virtual String Referencia
        {
            get
            {
                return referenciaField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::Referencia()' to null.");
                referenciaField = value;
            }
        }

        public virtual Int64 Numero { get; set; }

        public virtual DateTime Data { get; set; } = DateTime.MinValue;

        private String modeloField = String.Empty;
        /// <summary>
        /// Holds the model code as text, such as "55". RetornarModelo matches it exactly, so a
        /// padded value such as " 55" falls to the default branch.
        /// </summary>
        public virtual String Modelo
        {
            get
            {
                return modeloField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::Modelo()' to null.");
                modeloField = value;
            }
        }

        private String chaveAcessoField = String.Empty;
        public virtual String ChaveAcesso
        {
            get
            {
                return chaveAcessoField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::ChaveAcesso()' to null.");
                chaveAcessoField = value;
            }
        }

        /// <summary>
        /// Starts at Desconhecido, the same value the null object always returns.
        /// </summary>
        public virtual StatusObjetoZenrizoContabil StatusObjetoZenrizoContabil { get; set; } = StatusObjetoZenrizoContabil.Desconhecido;

        public virtual String StatusObjetoZenrizoContabilToText
        {
            // HelperEnum.RetornarDescricao must give back a description for every
            // StatusObjetoZenrizoContabil value. If it returns null, reading this property throws
            // InvalidOperationException instead of showing blank text.
            get { return HelperEnum.RetornarDescricao(StatusObjetoZenrizoContabil) ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::StatusObjetoZenrizoContabilToText()' is null."); }
        }

        public virtual String SincronizadoToText
        {
            // True gives "SIM" and false gives "NÃO", so the text is never empty for a real row.
            get { return this.Sincronizado ? "SIM" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::SincronizadoToText()' is null.") : "NÃO" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::SincronizadoToText()' is null."); }
        }

        public virtual String ModeloToText
        {
            // Not cached: each read calls RetornarModelo on the current Modelo, so the text
            // follows later changes to Modelo.
            get { return RetornarModelo(this.Modelo) ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::ModeloToText()' is null."); }
        }

        /// <summary>
        /// Converts a model code to its fiscal document abbreviation by exact, case-sensitive
        /// string match. It is public and non-virtual, so it keeps this mapping even on a
        /// null-object instance, whose ModeloToText is overridden.
        /// </summary>
        public String RetornarModelo(String modelo)
        {
            // Only null is rejected; an empty string is valid and lands in default.
            if (modelo == null) throw new ArgumentNullException("modelo", "[NullGuard] modelo is null.");
            String functionReturnValueLocal = null;
            // Worked cases: "55" gives "NF-e", "57" gives "CT-e" and "65" gives "NFC-e".
            switch (modelo)
            {
                case "55":
                    functionReturnValueLocal = "NF-e" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
                case "65":
                    functionReturnValueLocal = "NFC-e" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
                case "57":
                    functionReturnValueLocal = "CT-e" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
                case "67":
                    functionReturnValueLocal = "CT-e OS" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
                case "58":
                    functionReturnValueLocal = "MDF-e" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
                case "59":
                    functionReturnValueLocal = "CF-e" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
                // Any code not listed, including "" and "99", returns "NFS-e", so this method
                // never reports an unknown model; a new code needs its own case or it will show as
                // NFS-e.
                default:
                    functionReturnValueLocal = "NFS-e" ?? throw new InvalidOperationException("[NullGuard] Return value of method 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDto::RetornarModelo(System.String)' is null.");
        break;
            }

            return functionReturnValueLocal;
        }
    }
}
