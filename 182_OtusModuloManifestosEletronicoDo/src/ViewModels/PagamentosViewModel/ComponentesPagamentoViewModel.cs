/*
 * Edits the list of payment components of a PagamentoMdfeDto. The user fills Descricao, Valor and
 * a type from TiposComponentes, and the add command appends a new component and then resets those
 * inputs. ProjectedAsViewModel builds both lists, one from the DTO and one from the enum's value
 * pairs, so it must run before the commands or AtualizarDto use them. AtualizarDto writes the list
 * items back to the DTO and then delegates to the base.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class ComponentesPagamentoViewModel : ViewModelDtoBase<PagamentoMdfeDto>
    {
        public ComponentesPagamentoViewModel(PagamentoMdfeDto dto)
            : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<ComponentePagamentoMdfeDto>(Remover, PodeRemover);
        }

        private bool PodeRemover(ComponentePagamentoMdfeDto arg)
        {
            return HelperObject.IsNotNull(arg);
        }

        private void Remover(ComponentePagamentoMdfeDto obj)
        {
            Componentes.Remover(obj);
        }

        private bool PodeAdicionar()
        {
            // Adding stays disabled until the description has non-blank text and the value is
            // positive, so a Valor of 0 or a description of only spaces keeps it off.
            return !string.IsNullOrWhiteSpace(Descricao) && Valor > 0;
        }

        private void Adicionar()
        {
            // Tipo reads ItemSelecionado.Value, so a type must be selected in TiposComponentes
            // when the command runs.
            Componentes.Adicionar(new ComponentePagamentoMdfeDto
            {
                Descricao = Descricao,
                Valor = Valor,
                Tipo = TiposComponentes.ItemSelecionado.Value
            });

            // Clearing the inputs after an add makes PodeAdicionar false again until new data is
            // typed.
            Valor = 0;
            Descricao = string.Empty;
            TiposComponentes.PosicionarNoUltimo();
            // The flag is toggled rather than set to true, so its value changes on every add and
            // raises a change notification each time.
            FocoDescricao = !FocoDescricao;
        }

        public Lista<KeyValuePair<string, TipoComponentePagamentoEnum>> TiposComponentes
        {
            get { return GetProperty(() => TiposComponentes); }
            set { SetProperty(() => TiposComponentes, value); }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool FocoDescricao
        {
            get { return GetProperty(() => FocoDescricao); }
            set { SetProperty(() => FocoDescricao, value); }
        }

        [Valid]
        public Lista<ComponentePagamentoMdfeDto> Componentes
        {
            get { return GetProperty(() => Componentes); }
            set { SetProperty(() => Componentes, value); }
        }


        public override void ProjectedAsViewModel()
        {
            // Starts from a fresh list and copies the DTO's components into it, which replaces any
            // list left from an earlier projection.
            Componentes = new Lista<ComponentePagamentoMdfeDto>();
            Componentes.Adicionar(Dto.Componentes);

            TiposComponentes = new Lista<KeyValuePair<string, TipoComponentePagamentoEnum>>();
            TiposComponentes.Adicionar(HelperEnum.ObterParDeValores<TipoComponentePagamentoEnum>());

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pagamento = (dto as PagamentoMdfeDto);
            // Expects dto to be a PagamentoMdfeDto, and the DTO receives the list's current Itens.
            pagamento.Componentes = Componentes.Itens;
            base.AtualizarDto(ref pagamento);
        }

        #region --[Commands]
        public ICommand AdicionarCommand { get; set; }
        public ICommand<ComponentePagamentoMdfeDto> RemoverCommand { get; set; }
        #endregion
    }
}
