/*
 * Wraps a set of disassembly items and validates them as a group, joining the message of each
 * invalid item under its product description.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ItensDesmontagemViewModel : BindableBase, IValidoAttribute, IDataErrorInfo
    {
        public ItensDesmontagemViewModel(IEnumerable<ItemOrdemDesmontagemDto> itensDesmontagem, Action alterouQuantidade)
        {
            // Every item is created with produtoProduzido false, so zero returns are accepted.
            // Each item forwards quantity changes to the same owner callback.
            Lista = itensDesmontagem.Select(x => new ItemDesmontagemViewModel(x, () => alterouQuantidade(), false)).ToListEmptyWhenNull();
        }

        public IEnumerable<ItemDesmontagemViewModel> Lista { get; set; }

        public string this[string columnName]
        {
            get
            {
                // The column name is ignored. For example, two invalid items give "A - message"
                // and "B - message" joined by a line break.
                if (Lista.All(x => x.Valido)) return string.Empty;

                var erros = Lista.Where(x => !x.Valido).Select(x => string.Format("{0} - {1}", x.Dto.ProdutoDescricao, x.Error));
                return string.Join(Environment.NewLine, erros);
            }
        }

        public string Error => this[nameof(Lista)];

        public bool Valido => string.IsNullOrEmpty(Error);
    }
}
