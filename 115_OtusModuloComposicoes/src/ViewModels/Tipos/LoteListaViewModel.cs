/*
 * Lists the lots of a composed product that still hold stock, so one can be picked for
 * disassembly. ProjectedAsViewModel must run before Lotes is used. It fills the list, selects the
 * first item and sets TemLotes.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public class LoteListaViewModel : ViewModelDtoBase<IEnumerable<LoteDto>>
    {
        public LoteListaViewModel(IEnumerable<LoteDto> lotes) : base(lotes)
        {
        }

        public Lista<LoteDto> Lotes
        {
            get { return GetProperty( () => Lotes); }
            set { SetProperty(() => Lotes, value); }
        }

        public bool TemLotes
        {
            get { return GetProperty(() => TemLotes); }
            set { SetProperty(() => TemLotes, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Lotes = new Lista<LoteDto>();

            // Lots with zero or negative quantity are left out, because nothing can be taken from
            // them. Where is deferred, so Any below runs the filter again over Dto.
            var lotesPossuiEstoque = Dto.Where(x => x.Estoque.Quantidade > decimal.Zero);

            Lotes.Adicionar(lotesPossuiEstoque);

            // Selecting the first lot lets ItemSelecionado have a value as soon as the list shows,
            // if any lot passed the filter.
            Lotes.PosicionarNoPrimeiro();

            TemLotes = lotesPossuiEstoque.Any();
        }

        public decimal ObterQuantidadeMontadaLoteSelecionado()
        {
            // Returns zero before projection or with nothing selected, so a caller's comparison
            // against the amount to change fails for any positive amount.
            if (HelperObject.IsNull(Lotes) || !Lotes.PossuiItemSelecionado)
            {
                return decimal.Zero;
            }

            return Lotes.ItemSelecionado.Estoque.Quantidade;
        }

        public override void Dispose()
        {
            Lotes.Dispose();

            base.Dispose();
        }
    }
}
