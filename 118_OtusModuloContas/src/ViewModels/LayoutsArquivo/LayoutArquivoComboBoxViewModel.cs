/*
 * List of file layouts built from the layout DTOs it is given, with its selection set from a
 * current DTO and later copied back into it. Each given code becomes a layout item. A null-object
 * DTO selects the first item, and any other DTO is matched by Codigo. AtualizarDto writes the
 * chosen layout's code and description into the DTO.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;

namespace Otus.Modulo.Contas.ViewModels.LayoutsArquivo
{
    public sealed class LayoutArquivoComboBoxViewModel :
        Lista<LayoutArquivoRemessaRetorno>
    {
        public LayoutArquivoComboBoxViewModel(LayoutArquivoRemessaRetornoDto dto, IEnumerable<LayoutArquivoRemessaRetornoDto> layoutsArquivoRemessaRetornoDto)
        {
            foreach (var az in layoutsArquivoRemessaRetornoDto)
            {
                // Code 1 adds CNAB240 and code 2 adds CNAB400. Other codes add nothing, and a
                // repeated code adds its layout again. For example, codes 2, 1, 5 give CNAB400,
                // then CNAB240.
                switch (az.Codigo)
                {
                    case 1:
                        Adicionar(new CNAB240());
                        break;

                    case 2:
                        Adicionar(new CNAB400());
                        break;
                }
            }

            // A LayoutArquivoRemessaRetornoDtoNull has no code to match, so the first layout added
            // is chosen; that depends on the order of the given DTOs.
            if (dto.Is<LayoutArquivoRemessaRetornoDtoNull>())
            {
                PosicionarNoPrimeiro();

                return;
            }
            Posicionar(x => x.Codigo == dto.Codigo);
        }

        public void AtualizarDto(ref LayoutArquivoRemessaRetornoDto dto)
        {
            // x points at the caller's object, so the copied code and description reach the DTO
            // that was passed in; a null DTO is left untouched.
            var x = dto;
            if (x.IsNull())
            {
                return;
            }
            x.Codigo = ItemSelecionado.Codigo;
            x.Descricao = ItemSelecionado.Descricao;
        }
    }
}
