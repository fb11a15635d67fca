/*
 * Holds a vehicle owner's document, name, RNTRC, IE, state and type. The five strings start empty
 * and their setters reject null with ArgumentNullException, so reads never yield null. Tipo is a
 * plain int with no range check. The members are virtual so that ProprietarioVeiculoDtoNull can
 * override them with constant empty values, and ReboqueDto uses that subclass as its default
 * owner.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// Registers the null subclass with DataContractSerializer, so an owner field holding
    /// ProprietarioVeiculoDtoNull can still be serialized as this type.
    /// </summary>
    [KnownType(typeof(ProprietarioVeiculoDtoNull))]
    public class ProprietarioVeiculoDto
    {
        /// <summary>
        /// Same guard pattern as the other strings here: start at string.Empty and throw on null
        /// assignment.
        /// </summary>
        private string documentoField = string.Empty;
        public virtual string Documento
        {
            get
            {
                return documentoField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                documentoField = value;
            }
        }

        private string nomeField = string.Empty;
        public virtual string Nome
        {
            get
            {
                return nomeField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                nomeField = value;
            }
        }

        private string rntrcField = string.Empty;
        public virtual string Rntrc
        {
            get
            {
                return rntrcField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                rntrcField = value;
            }
        }

        private string ieField = string.Empty;
        public virtual string Ie
        {
            get
            {
                return ieField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                ieField = value;
            }
        }

        /// <summary>
        /// Here the state is a plain string, unlike PercursoDto, where Uf is a UFDto object.
        /// </summary>
        private string ufField = string.Empty;
        public virtual string Uf
        {
            get
            {
                return ufField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                ufField = value;
            }
        }

        /// <summary>
        /// Tipo is unguarded and defaults to 0, the same value that ProprietarioVeiculoDtoNull
        /// returns.
        /// </summary>
        public virtual int Tipo { get; set; }
    }
}
