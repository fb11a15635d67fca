/*
 * Binds the predominant activity, the legal-nature indicator and two SCP text fields of
 * GeradorArquivoEfdContribuicaoDto to the view. ProjectedAsViewModel sets one of four activity
 * flags and copies the SCP fields. It then builds a selectable list of
 * IndicadorNaturezaPessoaJuridica pairs, positions it on the DTO's value and subscribes to its
 * selection event, so DadosScp is re-announced on each change. AtualizarDto writes back the
 * derived activity, the selected nature and the SCP texts. DadosScp and AtualizarDto both read
 * IndicadoresNaturezaPessoaJuridica.ItemSelecionado, so ProjectedAsViewModel must build that list
 * before either one is used.
 */
using System.Collections.Generic;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo6ViewModel : ViewModelDtoBase<GeradorArquivoEfdContribuicaoDto>
    {
        public Passo6ViewModel()
        {
            
        }

        public Passo6ViewModel(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
        }

        public bool IndustrialOuEquiparadoAIndustrial
        {
            get { return GetProperty(() => IndustrialOuEquiparadoAIndustrial); }
            set { SetProperty(() => IndustrialOuEquiparadoAIndustrial, value); }
        }

        public bool PrestadorDeServicos
        {
            get { return GetProperty(() => PrestadorDeServicos); }
            set { SetProperty(() => PrestadorDeServicos, value); }
        }

        public bool AtividadeDeComercio
        {
            get { return GetProperty(() => AtividadeDeComercio); }
            set { SetProperty(() => AtividadeDeComercio, value); }
        }

        public bool Outros
        {
            get { return GetProperty(() => Outros); }
            set { SetProperty(() => Outros, value); }
        }

        public string IdentificacaoScp
        {
            get { return GetProperty(() => IdentificacaoScp); }
            set { SetProperty(() => IdentificacaoScp, value); }
        }

        public string DescricaoScp
        {
            get { return GetProperty(() => DescricaoScp); }
            set { SetProperty(() => DescricaoScp, value); }
        }

        /// <summary>
        /// Hides the SCP fields (Collapsed) when the selected nature is SociedadeEmpresariaEmGeral,
        /// SociedadeCooperativa or EntidadeSujeitaAoPisPasepExclusivamenteComBaseNaFolhaDeSalarios,
        /// and shows them for any other selection. The property has no setter, so the view learns
        /// of changes only through the RaisePropertyChanged call in the selection handler.
        /// </summary>
        public Visibility DadosScp
        {
            get
            {
                return IndicadoresNaturezaPessoaJuridica.ItemSelecionado.Value == IndicadorNaturezaPessoaJuridica.SociedadeEmpresariaEmGeral ||
                       IndicadoresNaturezaPessoaJuridica.ItemSelecionado.Value == IndicadorNaturezaPessoaJuridica.SociedadeCooperativa ||
                       IndicadoresNaturezaPessoaJuridica.ItemSelecionado.Value == IndicadorNaturezaPessoaJuridica.EntidadeSujeitaAoPisPasepExclusivamenteComBaseNaFolhaDeSalarios
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        public AtividadePreponderante AtividadePreponderante
        {
            get
            {
                // The flags are checked in a fixed order: industrial, then services, then
                // commerce. The Outros flag is never read; Outros is the fallback when none of the
                // first three flags is true. If two flags are set at once, the earlier one in this
                // order wins.
                if (IndustrialOuEquiparadoAIndustrial)
                    return AtividadePreponderante.Industrial;

                if (PrestadorDeServicos)
                    return AtividadePreponderante.PrestadoraDeServicos;

                if(AtividadeDeComercio)
                    return AtividadePreponderante.DeComercio;

                return AtividadePreponderante.Outros;
            }
        }

        public Lista<KeyValuePair<string,IndicadorNaturezaPessoaJuridica>> IndicadoresNaturezaPessoaJuridica
        {
            get { return GetProperty(() => IndicadoresNaturezaPessoaJuridica); }
            set { SetProperty(() => IndicadoresNaturezaPessoaJuridica, value); }
        }

        public override void ProjectedAsViewModel()
        {
            var atividadePreponderante = Dto.AtividadePreponderante;
            // Only the matching flag is set. A value outside the four cases sets no flag, and the
            // getter then reports it as Outros.
            switch (atividadePreponderante)
            {
                case AtividadePreponderante.Industrial:
                    IndustrialOuEquiparadoAIndustrial = true;
                    break;

                case AtividadePreponderante.PrestadoraDeServicos:
                    PrestadorDeServicos = true;
                    break;

                case AtividadePreponderante.DeComercio:
                    AtividadeDeComercio = true;
                    break;

                case AtividadePreponderante.Outros:
                    Outros = true;
                    break;
            }

            IdentificacaoScp = Dto.IdentificacaoScp;
            DescricaoScp = Dto.DescricaoScp;

            // A new list is created on every projection, and the subscription at the end of this
            // method is made on this new instance.
            IndicadoresNaturezaPessoaJuridica = new Lista<KeyValuePair<string, IndicadorNaturezaPessoaJuridica>>();
            IndicadoresNaturezaPessoaJuridica.Adicionar(HelperEnum.ObterParDeValores<IndicadorNaturezaPessoaJuridica>());
            // Selects the entry whose Value equals the nature stored in the DTO.
            IndicadoresNaturezaPessoaJuridica.Posicionar(x => x.Value.Equals(Dto.IndicadorNaturezaPessoaJuridica));

            // The handler is subscribed after Posicionar, so the initial positioning does not
            // reach it; only later selection changes do.
            IndicadoresNaturezaPessoaJuridica.AlterouItemSelecionadoEvent += IndicadoresNaturezaPessoaJuridicaOnAlterouItemSelecionadoEvent;
        }

        private void IndicadoresNaturezaPessoaJuridicaOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, IndicadorNaturezaPessoaJuridica> keyValuePair)
        {
            // Re-notifies the computed DadosScp property so the SCP fields show or hide as the
            // selected nature changes.
            RaisePropertyChanged(() => DadosScp);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var updatedDto = dto as GeradorArquivoEfdContribuicaoDto;
            if (updatedDto.IsNull())
                return;

            updatedDto.AtividadePreponderante = AtividadePreponderante;
            // Stores the enum Value of the selected pair, not its display text.
            updatedDto.IndicadorNaturezaPessoaJuridica = IndicadoresNaturezaPessoaJuridica.ItemSelecionado.Value;
            updatedDto.IdentificacaoScp = IdentificacaoScp.ToStringOrEmpty();
            updatedDto.DescricaoScp = DescricaoScp.ToStringOrEmpty();

            base.AtualizarDto(ref updatedDto);
        }
    }
}
