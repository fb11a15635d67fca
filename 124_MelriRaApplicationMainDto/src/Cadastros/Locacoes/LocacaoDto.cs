/*
 * Describes one rental: its product or service, the rented object and person, prices, period,
 * status with history, kept and removed attachments, and the DavOs fields. Every reference-typed
 * member starts with a non-null default, which is a null-object subclass, an empty sequence, an
 * empty string or a blank status, so consumers can read nested values without null checks. Most
 * members are virtual so that LocacaoDtoNull can fix them to constants. EmpresaReferencia, Anexos
 * and AnexosExluidos are not virtual, so they keep their stored values even in that subclass.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.Locacoes
{
    /// <summary>
    /// Lets the data contract serializer accept a LocacaoDtoNull instance wherever a LocacaoDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(LocacaoDtoNull))]
    public class LocacaoDto : EntityPersonalizadoBaseDto
    {
        private string empresaReferencia = string.Empty;
        public string EmpresaReferencia
        {
            get { return empresaReferencia; }
            set { empresaReferencia = value; }
        }

        public virtual long NumeroLocacao { get; set; }
        /// <summary>
        /// Starts as a null-object product, so ProdutoServico is non-null before any assignment; a
        /// setter given null still stores null.
        /// </summary>
        private ProdutoServicoEmpresaDto produtoServico = new ProdutoServicoEmpresaDtoNull();
        public virtual ProdutoServicoEmpresaDto ProdutoServico
        {
            get { return produtoServico; }
            set { produtoServico = value; }
        }
        public virtual decimal PrecoUnitario { get; set; }
        public virtual decimal TotalPrePagamento { get; set; }
        public virtual decimal TotalDescontoJaAplicado { get; set; }
        private string objetoReferencia = string.Empty;
        public virtual string ObjetoReferencia
        {
            get { return objetoReferencia; }
            set { objetoReferencia = value; }
        }
        private ObjetoDto objetoLocacao = new ObjetoDtoNull();
        public virtual ObjetoDto ObjetoLocacao
        {
            get { return objetoLocacao; }
            set { objetoLocacao = value; }
        }
        private PessoaDto pessoa = new PessoaDtoNull();
        public virtual PessoaDto Pessoa
        {
            get { return pessoa; }
            set { pessoa = value; }
        }
        /// <summary>
        /// Both dates default to DateTime.MinValue, which therefore marks an unset period.
        /// </summary>
        public virtual DateTime DataInicialLocacao { get; set; } = DateTime.MinValue;
        public virtual DateTime DataFinalLocacao { get; set; } = DateTime.MinValue;

        private string observacao = string.Empty;
        public virtual string Observacao
        {
            get { return observacao; }
            set { observacao = value; }
        }
        private IEnumerable<AnexoLocacaoDto> anexos = Enumerable.Empty<AnexoLocacaoDto>();
        public IEnumerable<AnexoLocacaoDto> Anexos
        {
            get { return anexos; }
            set { anexos = value; }
        }

        /// <summary>
        /// Kept separate from Anexos; both start as empty sequences, not null.
        /// </summary>
        private IEnumerable<AnexoLocacaoDto> anexosExluidos = Enumerable.Empty<AnexoLocacaoDto>();
        public IEnumerable<AnexoLocacaoDto> AnexosExluidos
        {
            get { return anexosExluidos; }
            set { anexosExluidos = value; }
        }

        /// <summary>
        /// A plain SituacaoLocacaoDto with Codigo 0 and empty strings is the default status.
        /// </summary>
        private SituacaoLocacaoDto situacaoLocacao = new SituacaoLocacaoDto();
        public virtual SituacaoLocacaoDto SituacaoLocacao
        {
            get { return situacaoLocacao; }
            set { situacaoLocacao = value; }
        }
        private IEnumerable<HistoricoLocacaoDto> historicoLocacao = Enumerable.Empty<HistoricoLocacaoDto>();
        public virtual IEnumerable<HistoricoLocacaoDto> HistoricoLocacao
        {
            get { return historicoLocacao; }
            set { historicoLocacao = value; }
        }

        public virtual long DavOsGerado { get; set; }

        private string davOsReferencia = string.Empty;
        public virtual string DavOsReferencia
        {
            get { return davOsReferencia; }
            set { davOsReferencia = value; }
        }

        private string usuario = string.Empty;
        public virtual string Usuario
        {
            get { return usuario; }
            set { usuario = value; }
        }

    }

    /// <summary>
    /// Attachment of a rental: file names, content held both in Arquivo as a string and in Image as
    /// bytes, and an IsImage flag that is set independently of whether Image has content.
    /// </summary>
    public class AnexoLocacaoDto
    {
        private string fileName = string.Empty;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        private string nomeArquivo = string.Empty;
        public string NomeArquivo
        {
            get { return nomeArquivo; }
            set { nomeArquivo = value; }
        }
        private string arquivo = string.Empty;
        public string Arquivo
        {
            get { return arquivo; }
            set { arquivo = value; }
        }
        /// <summary>
        /// An empty array, so Image.Length is 0 rather than throwing for an attachment with no
        /// bytes.
        /// </summary>
        private byte[] image = new byte[0];
        public byte[] Image
        {
            get { return image; }
            set { image = value; }
        }
        public bool IsImage { get; set; }
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;


    }
}
