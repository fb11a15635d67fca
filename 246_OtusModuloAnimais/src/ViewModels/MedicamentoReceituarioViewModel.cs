/*
 * View model for one medication line of a prescription. The constructor builds the dose and
 * administration-type command parameters, then loads both lists from module services. It keeps the
 * chosen dose, administration type, medication name, posology text and observation text. Each
 * selection command parameter names a view to open and a callback that writes the picked values
 * back. For dose and administration type, the callback adds an entry new by description and then
 * selects the matching one; Limpar returns everything to its starting selection.
 */
using System;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Domain.Main.Entities.Cadastros.Doses;
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.Animais.ViewModels.Dose;
using Otus.Modulo.Animais.ViewModels.TipoAdministracao;
using Otus.Infraestrutura.Models;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.Animais.ViewModels
{
    public class MedicamentoReceituarioViewModel : BindableBase
    {
        #region Constructors

        /// <summary>
        /// The command parameters only hold the SetarDose and SetarTipoAdministracao callbacks
        /// here, and those callbacks read the lists loaded by ProjectedAsViewModel just after.
        /// </summary>
        public MedicamentoReceituarioViewModel()
        {
            DoseCommandParameter = CadastrarDose();
            TipoAdministracaoCommandParameter = CadastrarTipoAdministracao();

            ProjectedAsViewModel();
        }

        /// <summary>
        /// Public so the lists can be reloaded; each call swaps in new collection instances, so
        /// items added through the forms are replaced by what the services return.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            PreencherDoses();
            PreencherTiposAdministracao();
        }

        private void PreencherDoses()
        {
            var doses = DadosSistema.GetService().Canal<IDoseModuleService, IEnumerable<DoseDto>>(service => service.ObterDoses());
            // The whole collection is replaced rather than cleared and refilled, so bindings see
            // one property change for Doses.
            Doses = new ObservableCollection<DoseDto>(doses);
        }
        public ObservableCollection<DoseDto> Doses
        {
            get { return GetProperty(() => Doses); }
            set { SetProperty(() => Doses, value); }
        }
        private SelecaoCommandParameter<DoseDto> CadastrarDose()
        {
            var dose = new DoseDto();

            var parametroFormularioDose = new SelecaoCommandParameter<DoseDto>("DoseFichaAdicionarView", SetarDose, true);
            // The DoseDto is created once, when the constructor builds this parameter, so every
            // opening of the add form receives the same DoseViewModel over that instance.
            // Activator picks the DoseViewModel constructor that takes the DTO.
            parametroFormularioDose.AdicionarParametro("DoseViewModel", Activator.CreateInstance(typeof(DoseViewModel), dose) as IViewModelPrincipal);
            return parametroFormularioDose;
        }
        private void SetarDose(DoseDto doseDto)
        {
            // Duplicates are judged by Descricao alone. If "5 ml" is already listed and the form
            // returns another "5 ml", nothing is added and PosicionarDose selects the existing
            // item instead of the returned object.
            if (Doses.All(x => x.Descricao != doseDto.Descricao))
                Doses.Add(doseDto);

            PosicionarDose(doseDto);
        }
        public void PosicionarDose(DoseDto doseDto)
        {
            // A DoseDtoNull selects the first dose, or null when the list is empty. Any other DTO
            // selects the first item with an equal Descricao, and Dose becomes null when none
            // matches.
            Dose = doseDto.Is<DoseDtoNull>() ? Doses.FirstOrDefault() : Doses.FirstOrDefault(x => x.Descricao.Equals(doseDto.Descricao));
        }

        public DoseDto Dose
        {
            get { return GetProperty(() => Dose); }
            set { SetProperty(() => Dose, value); }
        }
        public SelecaoCommandParameter<DoseDto> DoseCommandParameter { get; protected set; }

        private void PreencherTiposAdministracao()
        {
            var tipoAdministracoes = DadosSistema.GetService().Canal<ITipoAdministracaoModuleService, IEnumerable<TipoAdministracaoDto>>(service => service.ObterTiposAdministracao());
            TiposAdministracao = new ObservableCollection<TipoAdministracaoDto>(tipoAdministracoes);
        }
        public ObservableCollection<TipoAdministracaoDto> TiposAdministracao
        {
            get { return GetProperty(() => TiposAdministracao); }
            set { SetProperty(() => TiposAdministracao, value); }
        }
        private SelecaoCommandParameter<TipoAdministracaoDto> CadastrarTipoAdministracao()
        {
            var tipoAdministracao = new TipoAdministracaoDto();

            var parametroFormularioTipoAdministracao = new SelecaoCommandParameter<TipoAdministracaoDto>("TipoAdministracaoFichaAdicionarView", SetarTipoAdministracao, true);
            parametroFormularioTipoAdministracao.AdicionarParametro("TipoAdministracaoViewModel", Activator.CreateInstance(typeof(TipoAdministracaoViewModel), tipoAdministracao) as IViewModelPrincipal);
            return parametroFormularioTipoAdministracao;
        }
        private void SetarTipoAdministracao(TipoAdministracaoDto tipoAdministracaoDto)
        {
            // Same rule as SetarDose: matching is by Descricao, so an existing entry with that
            // description wins over the returned object.
            if (TiposAdministracao.All(x => x.Descricao != tipoAdministracaoDto.Descricao))
                TiposAdministracao.Add(tipoAdministracaoDto);

            PosicionarTipoAdministracao(tipoAdministracaoDto);
        }
        public void PosicionarTipoAdministracao(TipoAdministracaoDto tipoAdministracaoDto)
        {
            // The null object selects the first type. Otherwise the first type with equal
            // Descricao is selected, or null if there is none.
            TipoAdministracao = tipoAdministracaoDto.Is<TipoAdministracaoDtoNull>() ? TiposAdministracao.FirstOrDefault() : TiposAdministracao.FirstOrDefault(x => x.Descricao.Equals(tipoAdministracaoDto.Descricao));
        }

        public TipoAdministracaoDto TipoAdministracao
        {
            get { return GetProperty(() => TipoAdministracao); }
            set { SetProperty(() => TipoAdministracao, value); }
        }
        public SelecaoCommandParameter<TipoAdministracaoDto> TipoAdministracaoCommandParameter { get; protected set; }

        public string Posologia
        {
            get { return GetProperty(() => Posologia); }
            set { SetProperty(() => Posologia, value); }
        }
        public SelecaoCommandParameter<IEnumerable<PosologiaDto>> PosologiaCommandParameter
        {
            get
            {
                // A new parameter is built on every read, so the callback always appends to the
                // current Posologia.
                return new SelecaoCommandParameter<IEnumerable<PosologiaDto>>("PosologiaListaView", posologia =>
                {
                    // Trailing spaces are trimmed and exactly one space is added. For example, "1
                    // comp  " with "8/8h" and "5 dias" picked becomes "1 comp 8/8h 5 dias". When
                    // Posologia is null, += treats it as empty and yields "8/8h 5 dias".
                    if (!string.IsNullOrEmpty(Posologia))
                        Posologia = Posologia.TrimEnd() + " ";

                    Posologia += string.Join(" ", posologia.Select(x => x.Descricao));
                }, true);
            }
        }

        /// <summary>
        /// Clearing selects the first dose and the first administration type through the null
        /// objects rather than leaving them empty; the three text fields become empty strings.
        /// </summary>
        public void Limpar()
        {
            PosicionarDose(new DoseDtoNull());
            PosicionarTipoAdministracao(new TipoAdministracaoDtoNull());
            Medicamento = string.Empty;
            ObservacaoMedicamento = string.Empty;
            Posologia = string.Empty;
        }

        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoMedicamentoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
                {
                    if (!string.IsNullOrEmpty(ObservacaoMedicamento))
                        ObservacaoMedicamento = ObservacaoMedicamento.TrimEnd() + " ";

                    // Same joining as Posologia, but using each observation's Conteudo and writing
                    // into ObservacaoMedicamento.
                    ObservacaoMedicamento += string.Join(" ", observacao.Select(x => x.Conteudo));
                }, true);
            }
        }
        public string ObservacaoMedicamento
        {
            get { return GetProperty(() => ObservacaoMedicamento); }
            set { SetProperty(() => ObservacaoMedicamento, value); }
        }

        public ISelecaoCommandParameter MedicamentoCommandParameter
        {
            get
            {
                // The lambda's parameter is named vacina, but it receives a
                // ProdutoServicoEmpresaDto and keeps only ProdutoServico.Descricao as text.
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", (vacina) =>
                {
                    Medicamento = vacina.ProdutoServico.Descricao;
                },
                new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>(), "Selecione um cadastro do tipo 'Produto' ou 'Medicamento'.", HorizontalAlignment.Center));
            }
        }
        /// <summary>
        /// Holds only the product's description text, not the DTO it was chosen from.
        /// </summary>
        public string Medicamento
        {
            get { return GetProperty(() => Medicamento); }
            set { SetProperty(() => Medicamento, value); }
        }
        #endregion Constructors
    }
}
