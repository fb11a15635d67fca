/*
 * RegistroAbastecimento wraps one fuel dispensing (Abastecimento) as a PAF-ECF record and reads
 * the base Registro as a RegistroC2 whose status, receipt, invoice and volume fields the methods
 * update. Most mutators share one pattern: read ChavePafValida, change the C2 fields, recompute
 * Hash only if the key was valid beforehand, then raise PersistiuRegistroAbastecimentoDomainEvent
 * through NotificaNaoConformidade. BaixarEstoque and RetornarEstoque raise stock events, and the
 * cancel and calibration paths raise RetornouAbastecimentoEvent. Most mutators return this so
 * calls can be chained.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Events;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    /// <summary>
    /// Stored in the Abastecimentos collection; the compound index on company and dispensing id is
    /// not unique, so it speeds lookups but lets several records share one dispensing.
    /// </summary>
    [CollectionName("Abastecimentos")]
    [CompoundIndex("EmpresaReferencia_1_Abastecimento._id_1", new[] { "EmpresaReferencia", "Abastecimento._id" }, Unique = false)]
    public class RegistroAbastecimento : RegistroPafEcf
    {
        public RegistroAbastecimento() : base()
        {
        }

        // Source of Litros and of every helper property below; while it is null, those members
        // throw NullReferenceException.
        public virtual Abastecimento Abastecimento { get; protected set; }

        public virtual bool VerificadoReducaoZ { get; protected set; }

        public virtual bool VerificadoRemanescente { get; protected set; }

        public virtual bool EmFaturamento { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual IEnumerable<HistoricoStatusAbastecimento> HistoricosStatusAbastecimento { get; protected set; }

        // Set only by SetarRegistradoManualmente; a later call replaces it with a freshly built
        // RegistroManual.
        public virtual RegistroManual RegitroManual { get; protected set; }

        private void SetarNomeUsuario(string nomeUsuario) =>
            this.NomeUsuario = nomeUsuario;

        public virtual void SetarVerificadoReducaoZ() =>
            this.VerificadoReducaoZ = true;

        public virtual void SetarRegistradoManualmente(string nomeUsuario) =>
            this.RegitroManual = RegistroManual.Criar().ComRegistradoManualmente().ComNomeUsuarioRegistrouManualmente(nomeUsuario).Build();

        public virtual RegistroAbastecimento SetarVerificadoRemanescente()
        {
            this.VerificadoRemanescente = true;
            return this;
        }

        public virtual RegistroAbastecimento MarcarEmFaturamento()
        {
            this.EmFaturamento = true;
            return this;
        }

        public virtual RegistroAbastecimento DesmarcarEmFaturamento()
        {
            this.EmFaturamento = false;
            return this;
        }

        // Every C2 change in this class goes through this conversion of the base Registro.
        public virtual RegistroC2 RegistroC2 => this.Registro.To<RegistroC2>();

        public virtual void BaixarEstoque()
        {
            // The registration event is raised before the persistence event, so handlers see the
            // stock-out before the save notice.
            DomainEvent.Raise(new RegistrouAbastecimentoEvent(this));
            AtualizarEstoque();
        }

        public virtual void RetornarEstoque()
        {
            // Unlike BaixarEstoque, the return event comes first and the persistence notice
            // follows through NotificaNaoConformidade.
            DomainEvent.Raise(new RetornouAbastecimentoEvent(this));
            NotificaNaoConformidade();
        }

        public virtual RegistroAbastecimento AtualizarStatus(StatusDoAbastecimento status)
        {
            // The key check is read before the status changes, so it reflects the record as it
            // was; a record whose key was already invalid keeps its old hash.
            var chavePafValida = this.ChavePafValida;
            this.RegistroC2.StatusDoAbastecimento = status;
            if (chavePafValida)
            {
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;
            }
            NotificaNaoConformidade();

            return this;
        }

        public virtual RegistroAbastecimento RegistrarCancelamento(string nomeUsuario)
        {
            // AtualizarStatus already raises the persistence event once; the second raise below
            // carries the user name, so a cancellation notifies persistence twice.
            this.AtualizarStatus(StatusDoAbastecimento.EmitidoCupomFiscalCancelado);
            DomainEvent.Raise(new RetornouAbastecimentoEvent(this));
            this.SetarNomeUsuario(nomeUsuario);
            NotificaNaoConformidade();
            return this;
        }

        public virtual RegistroAbastecimento RegistrarAfericao(string nomeUsuario)
        {
            // Same sequence as a cancellation, with status Afericao: two persistence events, the
            // last one carrying the user name.
            this.AtualizarStatus(StatusDoAbastecimento.Afericao);
            DomainEvent.Raise(new RetornouAbastecimentoEvent(this));
            this.SetarNomeUsuario(nomeUsuario);
            NotificaNaoConformidade();

            return this;
        }

        public virtual RegistroAbastecimento RegistrarEmissaoCupomFiscal(int coo, DateTime dataHora, string numeroFabricacao, string nomeUsuario)
        {
            // The name is set before the shared helper runs, so its persistence event already
            // carries it.
            this.SetarNomeUsuario(nomeUsuario);
            return RegistrarCupomFiscal(coo, dataHora, numeroFabricacao);
        }

        public virtual RegistroAbastecimento RegistrarEmissaoCupomFiscalAutomatico(int coo, DateTime dataHora, string numeroFabricacao )
        {
            // No user name is set here, so NomeUsuario keeps whatever value it already had.
            return RegistrarCupomFiscal(coo, dataHora, numeroFabricacao, StatusDoAbastecimento.EmitidoCupomFiscalAutomatico);
        }

        public virtual RegistroAbastecimento RegistrarEmissaoCupomFiscalManualmente(int coo, DateTime dataHora, string numeroFabricacao, string nomeUsuario)
        {
            this.SetarNomeUsuario(nomeUsuario);
            return RegistrarCupomFiscal(coo, dataHora, numeroFabricacao, StatusDoAbastecimento.EmitidoCupomFiscalManualmente);
        }

        // Shared by the manual, automatic and plain receipt paths; the status defaults to
        // EmitidoCupomFiscal when no other is passed.
        private RegistroAbastecimento RegistrarCupomFiscal(int coo, DateTime dataHora, string numeroFabricacao, StatusDoAbastecimento status = StatusDoAbastecimento.EmitidoCupomFiscal)
        {
            var chavePafValida = this.ChavePafValida;
            this.RegistroC2.StatusDoAbastecimento = status;
            this.RegistroC2.COO = coo;
            this.RegistroC2.Data = dataHora;
            // Date and time both take the same DateTime, so Data and Hora hold identical values.
            this.RegistroC2.Hora = dataHora;
            this.RegistroC2.NumeroDeFabricacaoDoEcf = numeroFabricacao;
            // The sold volume always equals the dispensed litres; for 40.5 litres,
            // VolumeComercializado becomes 40.5.
            this.RegistroC2.VolumeComercializado = this.Abastecimento.Litros;
            if (chavePafValida)
            {
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;
            }

            NotificaNaoConformidade();
            return this;
        }

        public virtual RegistroAbastecimento RegistrarEmissaoNotaFiscal(long numeroNotaFiscal, string nomeUsuario)
        {
            var chavePafValida = this.ChavePafValida;
            this.RegistroC2.StatusDoAbastecimento = StatusDoAbastecimento.EmitidoNotaFiscal;
            this.RegistroC2.NumeroDaNotaFiscal = numeroNotaFiscal;
            this.RegistroC2.VolumeComercializado = this.Abastecimento.Litros;
            if (chavePafValida)
            {
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;
            }
            // The name is set after the hash is recomputed but before the persistence event is
            // raised.
            this.SetarNomeUsuario(nomeUsuario);
            NotificaNaoConformidade();
            return this;
        }

        // Only the invoice number changes; status and sold volume keep their values.
        public virtual RegistroAbastecimento RegistrarNumeroNotaFiscal(long numeroNotaFiscal)
        {
            var chavePafValida = this.ChavePafValida;
            this.RegistroC2.NumeroDaNotaFiscal = numeroNotaFiscal;

            if (chavePafValida)
            {
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;
            }
            NotificaNaoConformidade();
            return this;
        }

        // Only a record still in Pendente status gets the invoice; any other status is left as is,
        // though the persistence event is raised either way.
        public virtual RegistroAbastecimento RegistrarEmissaoNotaFiscal(IMovimentacaoEfetivacao movimentacao)
        {
            // This persistence event fires before the status check; on the Pendente path the
            // overload raises a second one.
            this.NotificaNaoConformidade();

            if (this.RegistroC2.StatusDoAbastecimento == StatusDoAbastecimento.Pendente)
            {
                // The movement's number becomes NumeroDaNotaFiscal and its history user becomes
                // NomeUsuario; for a movement numbered 1234, the record ends as EmitidoNotaFiscal
                // with number 1234.
                return RegistrarEmissaoNotaFiscal(movimentacao.Numero, movimentacao.Historico.NomeUsuario);
            }
            return this;
        }

        // Undoes an invoice only when the status is EmitidoNotaFiscal: number and volume go back to 0,
        // billing is cleared and the status returns to Pendente.
        public virtual RegistroAbastecimento RegistrarCancelamentoNotaFiscal(string nomeUsuario)
        {
            if (this.RegistroC2.StatusDoAbastecimento == StatusDoAbastecimento.EmitidoNotaFiscal)
            {
                var chavePafValida = this.ChavePafValida;

                this.RegistroC2.StatusDoAbastecimento = StatusDoAbastecimento.Pendente;

                this.RegistroC2.NumeroDaNotaFiscal = 0;

                this.RegistroC2.VolumeComercializado = 0;

                // Billing is cleared so the record, back in Pendente, can be invoiced again.
                this.EmFaturamento = false;

                if (chavePafValida)
                {
                    this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;
                }

                this.SetarNomeUsuario(nomeUsuario);
                // No event is raised when the status was not EmitidoNotaFiscal; the call then does
                // nothing.
                this.NotificaNaoConformidade();
            }
            return this;
        }

        public virtual RegistroAbastecimento RegistrarAfericaoManual(string nomeUsuario)
        {
            this.AtualizarStatus(StatusDoAbastecimento.Afericao);
            // Unlike RegistrarAfericao, no return event is raised here, and DataMovimento is
            // stamped with local time after the status and hash update.
            this.DataMovimento = DateTime.Now;
            this.SetarNomeUsuario(nomeUsuario);
            NotificaNaoConformidade();

            return this;
        }

        public virtual RegistroAbastecimento RegistrarHistorico(RegistroAbastecimento registroAbastecimento = null)
        {
            // The persistence event fires even when no history entry is added below.
            NotificaNaoConformidade();

            // Passing the previous state skips duplicates: if both are Pendente, nothing is
            // appended; if the previous one is Pendente and this one is EmitidoNotaFiscal, one
            // entry is added. Passing null always appends.
            if (registroAbastecimento.IsNotNull() &&
                registroAbastecimento.RegistroC2.StatusDoAbastecimento == this.RegistroC2.StatusDoAbastecimento)
            {
                return this;
            }

            var historico = HistoricoStatusAbastecimento.Criar(this);
            // A null history becomes an empty list, so the first entry starts a new collection,
            // which is then assigned back to the property.
            var historicos = HistoricosStatusAbastecimento.ToListEmptyWhenNull();

            historicos.Add(historico);

            HistoricosStatusAbastecimento = historicos;

            return this;
        }

        #region Helpers

        public virtual CadastrosAgg.Pessoas.Pessoa Frentista { get; protected set; }

        // Serializers that follow the ShouldSerialize naming pattern leave Frentista out of the
        // output.
        public virtual bool ShouldSerializeFrentista() => false;

        // The helpers below read straight from Abastecimento; only Situacao reads from the C2
        // record instead.
        public virtual string IdProduto => this.Abastecimento.IdProduto;

        public virtual string ProdutoDescricao => this.Abastecimento.DescricaoProduto;

        public virtual int NumeroBicoSoftware => this.Abastecimento.NumeroDoBicoNoSoftware;

        public virtual DateTime DataHora => this.Abastecimento.DataHora;

        public virtual decimal PrecoUnitario => this.Abastecimento.PrecoUnitario;

        public virtual decimal Volume => this.Abastecimento.Litros;

        public virtual decimal ValorTotal => this.Abastecimento.ValorTotal;

        public virtual decimal EncerranteInicial => this.Abastecimento.EncerranteInicial;

        public virtual decimal EncerranteFinal => this.Abastecimento.EncerranteFinal;

        public virtual string CodigoCliente => this.Abastecimento.Cliente;

        public virtual string CodigoFrentista => this.Abastecimento.Frentista;

        public virtual string NumeroTanque => this.Abastecimento.NumeroDoTanque;

        public virtual int NumeroBomba => this.Abastecimento.NumeroDaBomba;

        public virtual string NumeroSlave => this.Abastecimento.NumeroDoSlave;

        // Gives the human-readable text of the current C2 status.
        public virtual string Situacao => this.RegistroC2.StatusDoAbastecimento.RetornarDescricao();

        // Raises the same persistence event as NotificaNaoConformidade; it is called only from
        // BaixarEstoque.
        private void AtualizarEstoque()
        {
            DomainEvent.Raise(new PersistiuRegistroAbastecimentoDomainEvent(this));
        }

        // Raises the persistence event; every C2 mutator calls it after its field changes, and
        // some call it more than once.
        private void NotificaNaoConformidade()
        {
            DomainEvent.Raise(new PersistiuRegistroAbastecimentoDomainEvent(this));
        }
        #endregion
    }
}
