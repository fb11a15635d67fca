/*
 * Offers the two maintenance options, assembly then disassembly, built over the same DTO. Assembly
 * starts selected.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public class TipoManutencaoComboBox : Lista<TipoManutencao>
    {
        public TipoManutencaoComboBox(ComposicaoMontagemDto dto)
        {
            Adicionar(new Montagem(dto));

            Adicionar(new Desmontagem(dto));

            PosicionarNoPrimeiro();
        }

        public override void Dispose()
        {
            // Each option is disposed so that its lot view model is released before the list
            // itself.
            foreach (var item in Itens)
            {
                item.Dispose();    
            }

            base.Dispose();
        }
    }
}
