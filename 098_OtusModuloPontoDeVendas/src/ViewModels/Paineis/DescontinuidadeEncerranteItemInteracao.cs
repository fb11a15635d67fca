/*
 * Drives the form that registers an encerrante discontinuity for a continuity-break response. The
 * constructor copies the response's pump, nozzle, totalizer and litre values into bindable
 * properties. It also fills a motive list that depends on whether the response's motive is
 * Desconhecido. Confirmar builds a DescontinuidadeEncerranteDto from the selected motive and the
 * operator's texts, adding plate-replacement details when that motive is chosen. It then sends the
 * DTO through the service, reduces the response's litres and publishes a
 * RegistroDescontinuidadeEncerrante event. Build and ComLacres let the item be recreated from
 * Valor with the pump seals that the plate-replacement motive needs.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class DescontinuidadeEncerranteItemInteracao : ItemInteracaoBase<DescontinuidadeEncerranteItemInteracao, QuebraContinuidadeEncerranteResponse>,
       IQuebraContinuidadeEncerrante
    {
        /// <summary>
        /// These seals are kept so that Build can pass them again when recreating the item. The
        /// plate-replacement motive receives them in the constructor.
        /// </summary>
        private IEnumerable<LacreBombaDto> _lacres;

        public DescontinuidadeEncerranteItemInteracao() { }

        public DescontinuidadeEncerranteItemInteracao(QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerrante, IEnumerable<LacreBombaDto> lacresBomba)
            : base("Registrar descontinuidade", quebraContinuidadeEncerrante)
        {
            QuebraContinuidadeEncerrante = quebraContinuidadeEncerrante;
            DataHora = quebraContinuidadeEncerrante.DataHora;
            NumeroBomba = quebraContinuidadeEncerrante.NumeroBomba;
            NumeroBico = quebraContinuidadeEncerrante.NumeroBico;
            EncerranteInicial = quebraContinuidadeEncerrante.EncerranteInicial;
            EncerranteFinal = quebraContinuidadeEncerrante.EncerranteFinal;
            TotalLitros = quebraContinuidadeEncerrante.TotalLitros;
            // A new list is created on each construction, so recreated items never share motive
            // entries.
            Motivos = new Lista<MotivoDescontinuidadeEncerrante>();

            _lacres = lacresBomba;

            // A Desconhecido break offers only that single motive. Any other break offers the six
            // operator-selectable motives, including the plate-replacement entry built from the
            // seals.
            if (quebraContinuidadeEncerrante.MotivoDescontinuidade == MotivoDescontinuidade.Desconhecido)
            {
                Motivos.Adicionar(new MotivoDescontinuidadeEncerrante(MotivoDescontinuidade.Desconhecido));
            }
            else
            {
                Motivos.Adicionar(new MotivoDescontinuidadeEncerrante(MotivoDescontinuidade.IntervencaoTecnica));
                Motivos.Adicionar(new MotivoDescontinuidadeEncerranteSubstituicaoPlaca(lacresBomba));
                Motivos.Adicionar(new MotivoDescontinuidadeEncerrante(MotivoDescontinuidade.ManutencaoNaBomba));
                Motivos.Adicionar(new MotivoDescontinuidadeEncerrante(MotivoDescontinuidade.BicoBloqueadoEmEmergencia));
                Motivos.Adicionar(new MotivoDescontinuidadeEncerrante(MotivoDescontinuidade.EmergenciaNaMangueiraComBateuSairGasto));
                Motivos.Adicionar(new MotivoDescontinuidadeEncerrante(MotivoDescontinuidade.RemocaoTemporaria));
            }

            // The first entry is positioned before any user choice. For a Desconhecido break, that
            // entry is the only option.
            Motivos.PosicionarNoPrimeiro();
        }

        public DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }

        public Lista<MotivoDescontinuidadeEncerrante> Motivos
        {
            get { return GetProperty(() => Motivos); }
            set { SetProperty(() => Motivos, value); }
        }
        
        public int NumeroBomba
        {
            get { return GetProperty(() => NumeroBomba); }
            set { SetProperty(() => NumeroBomba, value); }
        }

        public int NumeroBico
        {
            get { return GetProperty(() => NumeroBico); }
            set { SetProperty(() => NumeroBico, value); }
        }

        public decimal EncerranteInicial
        {
            get { return GetProperty(() => EncerranteInicial); }
            set { SetProperty(() => EncerranteInicial, value); }
        }

        public decimal EncerranteFinal
        {
            get { return GetProperty(() => EncerranteFinal); }
            set { SetProperty(() => EncerranteFinal, value); }
        }

        public decimal TotalLitros
        {
            get { return GetProperty(() => TotalLitros); }
            set { SetProperty(() => TotalLitros, value); }
        }
        
        public string Justificativa
        {
            get { return GetProperty(() => Justificativa); }
            set { SetProperty(() => Justificativa, value); }
        }

        public string MedidasAdotadas
        {
            get { return GetProperty(() => MedidasAdotadas); }
            set { SetProperty(() => MedidasAdotadas, value); }
        }

        /// <summary>
        /// Only TotalLitros and EncerranteInicial are restored from the response. The
        /// justification, measures taken and selected motive keep their current values.
        /// </summary>
        public override void Limpar()
        {
            TotalLitros = QuebraContinuidadeEncerrante.TotalLitros;
            EncerranteInicial = QuebraContinuidadeEncerrante.EncerranteInicial;
        }

        /// <summary>
        /// Unlike Build, this returns the same instance, so the seals take effect on the next Build
        /// call.
        /// </summary>
        public DescontinuidadeEncerranteItemInteracao ComLacres(IEnumerable<LacreBombaDto> lacres)
        {
            _lacres = lacres;
            return this;
        }

        /// <summary>
        /// The new item is built from the base class's Valor and the seals stored last, either by
        /// the constructor or by ComLacres.
        /// </summary>
        public override DescontinuidadeEncerranteItemInteracao Build()
        {
            return new DescontinuidadeEncerranteItemInteracao(Valor, _lacres);
        }

        public void Confirmar(IWService service, IEventPublisher eventPublisher)
        {
            // The DTO is linked to the break through Valor.Id.
            var descontinuidadeEncerranteDto = new DescontinuidadeEncerranteDto
            {
                MotivoDescontinuidade = Motivos.ItemSelecionado.MotivoDescontinuidade,
                Justificativa = Justificativa,
                MedidasAdotadas = MedidasAdotadas,
                IdQuebraContinuidadeEncerrante = Valor.Id
            };

            // The extra fields come from the plate-replacement subclass entry. In the constructor,
            // that entry exists only in the non-Desconhecido branch.
            if (descontinuidadeEncerranteDto.MotivoDescontinuidade == MotivoDescontinuidade.SubstituicaoDePlaca)
            {
                var motivodescontinuidadeEncerrante = Motivos.ItemSelecionado as MotivoDescontinuidadeEncerranteSubstituicaoPlaca;

                descontinuidadeEncerranteDto.CNPJDaEmpresaQueEfetuouASubstituicao = motivodescontinuidadeEncerrante.CnpjEmpresa;
                descontinuidadeEncerranteDto.CPFDoTecnicoQueEfetuouASubstituicao = motivodescontinuidadeEncerrante.CpfTecnico;
                descontinuidadeEncerranteDto.NomeInterventor = motivodescontinuidadeEncerrante.NomeInterventor;
                descontinuidadeEncerranteDto.DataDaSubstituicao = motivodescontinuidadeEncerrante.Data;
                descontinuidadeEncerranteDto.ValorEncerranteAntesSubstituicao = motivodescontinuidadeEncerrante.EncerranteAntesSubstituicao;
                descontinuidadeEncerranteDto.ValorEncerranteAposSubstituicao = motivodescontinuidadeEncerrante.EncerranteAposSubstituicao;
                descontinuidadeEncerranteDto.NumeroDosLacresAplicados = motivodescontinuidadeEncerrante.LacresAplicados;
                descontinuidadeEncerranteDto.NumeroDosLacresRemovidos = motivodescontinuidadeEncerrante.LacresRemovidos;
                // The seals are read from the motive's own list, which starts from the seals
                // passed in at construction.
                descontinuidadeEncerranteDto.Lacres = motivodescontinuidadeEncerrante.Lacres.Itens;
            }

            // The service call runs first. If it throws, the litres are not reduced and no event
            // is published.
            service.Canal<IPostoCombustivelModuleService>(x => x.AdicionarDescontinuidadeEncerrante(descontinuidadeEncerranteDto));

            // This reduces the shared response by the litres shown on this form. For example, 40
            // remaining with 40 shown leaves 0.
            QuebraContinuidadeEncerrante.DiminuirTotalLitros(TotalLitros);
            
            // The event carries both the response, already reduced, and the DTO that was sent.
            eventPublisher.Publish(new RegistroDescontinuidadeEncerrante(Valor, descontinuidadeEncerranteDto));
        }

        public QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante { get; }
    }

    /// <summary>
    /// An immutable event that pairs the continuity-break response with the discontinuity DTO
    /// registered for it.
    /// </summary>
    public class RegistroDescontinuidadeEncerrante
    {
        public RegistroDescontinuidadeEncerrante(QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerranteResponse, DescontinuidadeEncerranteDto descontinuidadeEncerranteDto)
        {
            QuebraContinuidadeEncerranteResponse = quebraContinuidadeEncerranteResponse;
            DescontinuidadeEncerranteDto = descontinuidadeEncerranteDto;
        }

        public QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerranteResponse { get; }
        public DescontinuidadeEncerranteDto DescontinuidadeEncerranteDto { get; }
    }
}
