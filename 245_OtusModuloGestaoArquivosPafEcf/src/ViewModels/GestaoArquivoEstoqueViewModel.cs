/*
 * Stock-file view model. It offers the five stock options as a selectable list over one shared
 * ArquivoEstoque DTO, plus a list of values from the ValorEscriturarInventario enum.
 * ProjectedAsViewModel must run before AtualizarDto because it builds OpcoesTipo. AtualizarDto
 * then delegates to the selected option alone.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoEstoqueViewModel : ViewModelDtoBase<ArquivoEstoque>
    {
        public Lista<IViewModelDtoBase> OpcoesTipo
        {
            get { return this.GetProperty(() => OpcoesTipo); }
            set { this.SetProperty(() => OpcoesTipo, value); }
        }

        public Lista<KeyValuePair<string, ValorEscriturarInventario>> ValoresEscriturarInventario
        {
            get { return this.GetProperty(() => ValoresEscriturarInventario); }
            set { this.SetProperty(() => ValoresEscriturarInventario, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.OpcoesTipo = new Lista<IViewModelDtoBase>();
            // All five options receive the same Dto instance, so whichever one updates it last
            // decides the stored date. The list order puts codes 1, 2, 3, 4 and 5 in sequence.
            this.OpcoesTipo.Adicionar(new EstoqueAnoAnterior(Dto), new EstoqueMudancaTributacao(Dto), new EstoqueSuspensaoBaixaIe(Dto), new EstoqueMudancaRegime(Dto), new EstoqueAtual(Dto));
            // The option constructors set no date, so each option is projected here to get its
            // default.
            foreach (var opcao in OpcoesTipo.Itens)
                opcao.ProjectedAsViewModel();
            // The first option, EstoqueAnoAnterior, becomes the default selection.
            this.OpcoesTipo.PosicionarNoPrimeiro();

            this.ValoresEscriturarInventario = new Lista<KeyValuePair<string, ValorEscriturarInventario>>();
            this.ValoresEscriturarInventario.Adicionar(HelperEnum.ObterParDeValores<ValorEscriturarInventario>());
            // Preselects the enum member ID among the name/value pairs.
            this.ValoresEscriturarInventario.Posicionar(x => x.Value == ValorEscriturarInventario.ID);
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            var dat = dto as ArquivoEstoque;
            // Does not check dat for null. If dto is not an ArquivoEstoque, null is passed and the
            // selected option's own guard makes it a no-op.
            this.OpcoesTipo.ItemSelecionado.AtualizarDto(ref dat);
        }
    }
}
