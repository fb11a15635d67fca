/*
 * Carries an integer code, a description and a colour string, plus a Null subclass whose getters
 * return 0 or empty so callers can hold a placeholder instead of null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept the Null subclass wherever this base type is
    /// declared.
    /// </summary>
    [KnownType(typeof(TipoStatusDocumentoAuxiliarOrdemServicoDtoNull))]
    public class TipoStatusDocumentoAuxiliarOrdemServicoDto 
    {

        public virtual Int32 Codigo { get; set; }

        private String _descricao = String.Empty;
        public virtual String Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private String _cor = String.Empty;

        public virtual String Cor 
        {
            get { return _cor; }
            set { _cor = value; }
        }

        /// <summary>
        /// Reads the virtual Descricao, so on the Null subclass this yields ""; a null Descricao
        /// set on the base makes ToUpper throw NullReferenceException.
        /// </summary>
        public String DescricaoUpperCase
        {
            get { return this.Descricao.ToUpper(); }
        }
    }
    
    /// <summary>
    /// Only getters are overridden, so setters stay inherited: assignments still write the base
    /// fields but reads keep returning 0 or empty.
    /// </summary>
    public class TipoStatusDocumentoAuxiliarOrdemServicoDtoNull : TipoStatusDocumentoAuxiliarOrdemServicoDto
    {
        public override int Codigo
        {
            get
            {
                return 0;
            }
           
        }
        
        public override string Descricao
        {
            get
            {
                return String.Empty;
            }
        }
        public override string Cor
        {
            get
            {
                return String.Empty;
            }
        }
        
    }
}
