/*
 * Keeps one dated sheet per fuel product for a company, made of tank lines and nozzle lines, and
 * stored in the FolhasLmc collection. The opening, received, available, outgoing, book, closing
 * and loss/gain figures are not stored. Each is computed on every read from the current tank and
 * nozzle lines. Atualizar copies edited header values and then lets each existing line update
 * itself from the edited sheet's lines. GerarBicos builds the lines from the tank, pump and nozzle
 * tree, and DesativarFolha flags the sheet while appending a timestamped note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    /// <summary>
    /// The compound indexes cover lookups by company, deactivation flag and date, and by company,
    /// fuel and date.
    /// </summary>
    [CollectionName("FolhasLmc")]
    [CompoundIndex("EmpresaReferencia_1_Desativada_1_Data_1", "EmpresaReferencia", "Desativada", "Data")]
    [CompoundIndex("EmpresaReferencia_1_CombustivelReferencia_1_Data_1", "EmpresaReferencia", "CombustivelReferencia", "Data")]
    public class Folha : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// Handed unchanged to each new BicoLmc built in GerarBicos.
        /// </summary>
        private Folha _folhaAnterior;

        public virtual DateTime Data { get; protected set; }

        public virtual ObjectId CombustivelReferencia { get; protected set; }

        public virtual string CodigoInternoCombustivel { get; protected set; }

        public virtual string DescricaoCombustivel { get; protected set; }

        public virtual IList<TanqueLmc> Tanques { get; protected set; }

        public virtual IList<BicoLmc> Bicos { get; protected set; }

        public virtual decimal EstoqueAbertura { get { return Tanques.Sum(x => x.VolumeInicial); } }

        public virtual decimal VolumeRecebido { get { return Tanques.Sum(x => x.VolumesRecebidos.Sum(v => v.Volume)); } }

        public virtual decimal VolumeDisponivel { get { return EstoqueAbertura + VolumeRecebido; } }

        public virtual decimal VolumeSaida { get { return Bicos.Sum(x => x.VolumeVendido); } }

        public virtual decimal ValorSaida { get { return Bicos.Sum(x => x.ValorVolumeVendas); } }

        public virtual decimal ValorAcumuladoSaidaMes { get; protected set; }

        /// <summary>
        /// Worked example: with an opening stock of 1000 and 500 received, 1500 is available, and
        /// 400 sold leaves a book stock of 1100. A measured closing of 1090 then gives PerdasGanhos
        /// of -10.
        /// </summary>
        public virtual decimal EstoqueEscritural { get { return VolumeDisponivel - VolumeSaida; } }

        public virtual decimal EstoqueFechamento { get { return Tanques.Sum(x => x.VolumeFinal); } }

        public virtual decimal PerdasGanhos { get { return EstoqueFechamento - EstoqueEscritural; } }

        public virtual string Observacao { get; protected set; }

        public virtual int Numero { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual decimal CapacidadeNominal
        {
            get
            {
                return Tanques.Sum(x => x.CapacidadeNominal);
            }
        }

        public virtual bool Desativada { get; protected set; }

        public virtual string HistoricoAlteracao { get; protected set; }

        /// <summary>
        /// Both lists are first set to empty and then replaced with ToListEmptyWhenNull results
        /// from the given sequences.
        /// </summary>
        public Folha(DateTime data, int numero, decimal valorAcumuladoSaidaMes, string observacao,
            IEnumerable<TanqueLmc> tanques, IEnumerable<BicoLmc> bicos)
        {
            Tanques = new List<TanqueLmc>();
            Bicos = new List<BicoLmc>();

            Data = data;
            Numero = numero;
            Observacao = observacao;
            ValorAcumuladoSaidaMes = valorAcumuladoSaidaMes;            
            Tanques = tanques.ToListEmptyWhenNull();
            Bicos = bicos.ToListEmptyWhenNull();
        }

        public virtual Folha Atualizar(Folha folha, string nomeUsuario)
        {
            // The search entry is the date in ddMMyyyy form. The old entry is removed before the
            // date changes and the new one is added after, so the entry follows the edited date.
            RemoverInformacaoPesquisa(Data.ToString("ddMMyyyy"));
            Data = folha.Data;
            AdicionarInformacaoPesquisa(Data.ToString("ddMMyyyy"));
            Numero = folha.Numero;
            ValorAcumuladoSaidaMes = folha.ValorAcumuladoSaidaMes;
            Observacao = folha.Observacao.IsEmptyUseNull();

            // Each existing tank and nozzle receives the whole incoming list and matches its own
            // counterpart, so lines present only in the edited sheet are never added here.
            foreach (var tanque in Tanques)            
                tanque.Atualizar(folha.Tanques);

            foreach (var bico in Bicos)            
                bico.Atualizar(folha.Bicos);
            
            // A space is added only when history already exists, so entries join into one string
            // without a leading blank.
            if (!string.IsNullOrEmpty(HistoricoAlteracao))
                HistoricoAlteracao = HistoricoAlteracao + " ";
            
            // {0:f} writes the full date with short time from the local clock.
            HistoricoAlteracao = HistoricoAlteracao + string.Format("Folha alterada em {0:f} por {1}.", DateTime.Now, nomeUsuario);            

            return this;
        }

        /// <summary>
        /// Walks tank, then pump, then nozzle, and keeps only nozzles whose
        /// ProdutoEmpresaReferencia equals this sheet's CombustivelReferencia. Every match adds a
        /// nozzle line and makes sure its tank appears among the tank lines.
        /// </summary>
        private void GerarBicos(IEnumerable<Tanque> tanques, IEnumerable<Aggregates.AuxiliaresAgg.Abastecimentos.RegistroAbastecimento> abastecimentos, IEnumerable<TanqueVolume> volumes, IEnumerable<Movimentacao> movimentacoesEntrada)
        {
            Bicos = new List<BicoLmc>();

            foreach (var tanque in tanques)            
            {
                foreach (var bomba in tanque.Bombas)
                {
                    foreach (var bico in bomba.Bicos)
                    {
                        if (bico.ProdutoEmpresaReferencia == this.CombustivelReferencia)
                        {
                            Bicos.Add(new BicoLmc(bico, abastecimentos, tanque, _folhaAnterior));
                            AdicionarTanquesEntrada(tanque, volumes, movimentacoesEntrada);
                        }
                    }
                }
            }
        }

        private void AdicionarTanquesEntrada(Tanque tanque, IEnumerable<TanqueVolume> volumes, IEnumerable<Movimentacao> movimentacoesEntrada)
        {
            // Several matching nozzles can sit on one tank, so a tank line is added only once per
            // TanqueReferencia.
            if (Tanques.Any(a => a.TanqueReferencia == tanque.Id))
                return;

            Tanques.Add(new TanqueLmc(tanque, volumes, movimentacoesEntrada));
        }

        public virtual void SetarNumero(int numero)
        {
            Numero = numero;
        }

        public virtual Folha DesativarFolha()
        {
            // Deactivation only sets the flag, and its note goes to Observacao rather than
            // HistoricoAlteracao.
            Desativada = true;

            if (!string.IsNullOrEmpty(Observacao))
                Observacao += " ";

            Observacao += string.Format("Folha desativada em {0:f}", DateTime.Now);

            return this;
        }

        /// <summary>
        /// Tanques and Bicos stay null here, so the computed totals need both assigned before they
        /// are read.
        /// </summary>
        public Folha()
        {
        }
    }
}
