/*
 * Defines ControleEntregaDto, an EntityDto carrying a client, a number, item, delivery-record and
 * history collections, situation data and reference strings. Every reference member declared here
 * starts as an empty collection, a Null object or string.Empty, so a new instance has none of them
 * null. ControleEntregaDtoNull derives from it and pins the virtual members to fixed defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType registers ControleEntregaDtoNull with DataContractSerializer, so a null object
    /// held in a ControleEntregaDto-typed member can be serialized and read back as that subtype.
    /// </summary>
    [KnownType(typeof (ControleEntregaDtoNull))]
    public class ControleEntregaDto : EntityDto
    {
        public virtual PessoaDto Cliente { get; set; } = new PessoaDtoNull();
        public virtual int Numero { get; set; }
        public virtual IEnumerable<ControleEntregaItemDto> Itens { get; set; } = Enumerable.Empty<ControleEntregaItemDtoNull>();
        public virtual IEnumerable<RegistroEntregaDto> RegistrosEntrega { get; set; } = Enumerable.Empty<RegistroEntregaDtoNull>();
        public virtual IEnumerable<ControleEntregaHistoricoDto> Historicos { get; set; } = Enumerable.Empty<ControleEntregaHistoricoDtoNull>();
        public virtual ControleEntregaHistoricoDto Historico { get; set; } = new ControleEntregaHistoricoDtoNull();
        /// <summary>
        /// Situacao and SituacoesDisponiveis are not virtual, so ControleEntregaDtoNull cannot pin
        /// them and they stay ordinary settable values on the null object too.
        /// </summary>
        public SituacaoControleEntregaDto Situacao { get; set; } = new SituacaoControleEntregaDto();
        public IEnumerable<SituacaoControleEntregaDto> SituacoesDisponiveis { get; set; } = Enumerable.Empty<SituacaoControleEntregaDto>();
        public virtual string MovimentacoesReferenciadas { get; set; } = string.Empty;
        public virtual string ReferenciaMovimentacoesReferenciadas { get; set; } = string.Empty;
        public virtual string ResumoFinanceiroMovimentacoesReferenciadas { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
    }

    /// <summary>
    /// Only getters are overridden, so a write still stores into the base auto-property while reads
    /// ignore it: setting Numero to 5 and then reading Numero gives 0.
    /// </summary>
    public class ControleEntregaDtoNull : ControleEntregaDto
    {
        public override string MovimentacoesReferenciadas
        {
            get { return string.Empty; }
        }

        public override string ReferenciaMovimentacoesReferenciadas
        {
            get { return string.Empty; }
        }

        public override string Observacao
        {
            get { return string.Empty; }
        }

        public override ControleEntregaHistoricoDto Historico
        {
            // A new ControleEntregaHistoricoDtoNull is built on each read, so two reads return
            // different instances and a change made to one is not seen through the next.
            get { return new ControleEntregaHistoricoDtoNull();}
        }

        public override IEnumerable<ControleEntregaHistoricoDto> Historicos
        {
            get { return Enumerable.Empty<ControleEntregaHistoricoDtoNull>(); }
        }

        public override IEnumerable<RegistroEntregaDto> RegistrosEntrega
        {
            get { return Enumerable.Empty<RegistroEntregaDtoNull>(); }
        }

        public override PessoaDto Cliente
        {
            get { return new PessoaDtoNull();}
        }

        public override int Numero
        {
            get { return 0; }
        }

        public override IEnumerable<ControleEntregaItemDto> Itens
        {
            get { return Enumerable.Empty<ControleEntregaItemDtoNull>(); }
        }

        /// <summary>
        /// Ativo, Versao, Id and DataInclusao come from EntityDto and are pinned here to false,
        /// TimeSpan.Zero, string.Empty and DateTime.MinValue.
        /// </summary>
        public override bool Ativo
        {
            get { return false; }
        }

        public override System.TimeSpan Versao
        {
            get { return System.TimeSpan.Zero; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override System.DateTime DataInclusao
        {
            get { return System.DateTime.MinValue; }
        }
    }
}
