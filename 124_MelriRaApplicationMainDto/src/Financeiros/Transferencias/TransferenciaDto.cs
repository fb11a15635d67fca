/*
 * A transfer of a value between an origin account and a destination account, each tied to a
 * company, with a description, a document, a note, a situation and its history. Each reference
 * field starts as an empty instance or an empty sequence, so a fresh object can be read without
 * null checks until a setter assigns null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Transferencias
{
    /// <summary>
    /// KnownType lets DataContract serialization accept a TransferenciaDtoNull where
    /// TransferenciaDto is declared.
    /// </summary>
    [KnownType(typeof(TransferenciaDtoNull))]
    public class TransferenciaDto : EntityDto
    {
        PessoaDto empresa = new PessoaDtoNull();
        PessoaDto empresaDestino = new PessoaDtoNull();

        ContaDto contaOrigem = new ContaDtoNull();
        ContaDto contaDestino = new ContaDtoNull();

        string descricao = string.Empty;
        string documento = string.Empty;
        string observacao = string.Empty;

        IEnumerable<HistoricoDto> historicos = Enumerable.Empty<HistoricoDto>();
        SituacaoDto situacao = new SituacaoDto();

        /// <summary>
        /// An empty List&lt;ContaDtoNull&gt; fits IEnumerable&lt;ContaDto&gt; through covariance.
        /// It stays empty until Contas is set.
        /// </summary>
        IEnumerable<ContaDto> contas = new List<ContaDtoNull>();


        #region Propriedades

        public virtual PessoaDto Empresa { get => empresa; set => empresa = value; }

        public virtual PessoaDto EmpresaDestino { get => empresaDestino; set => empresaDestino = value; }

        public virtual ContaDto ContaOrigem { get => contaOrigem; set => contaOrigem = value; }

        public virtual ContaDto ContaDestino { get => contaDestino; set => contaDestino = value; }

        public virtual string Descricao { get => descricao; set => descricao = value; }

        public virtual string Documento { get => documento; set => documento = value; }

        public virtual string Observacao { get => observacao; set => observacao = value; }

        /// <summary>
        /// The value is set from the local clock at construction, not left at DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataHoraCompetencia { get; set; } = DateTime.Now;

        public virtual decimal Valor { get; set; }

        public IEnumerable<HistoricoDto> Historicos { get => historicos; set => historicos = value; }

        public SituacaoDto Situacao { get => situacao; set => situacao = value; }

        public IEnumerable<ContaDto> Contas { get => contas; set => contas = value; }

        #endregion
    }
}
