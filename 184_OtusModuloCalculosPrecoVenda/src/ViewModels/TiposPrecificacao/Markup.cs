/*
 * Pricing type "Markup" with code 2, holding the MarkupDto given at construction.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels.TiposPrecificacao
{
    public class Markup : TipoPrecificacao
    {
        private readonly MarkupDto _markupDto;

        public Markup(MarkupDto markupDto)
        {
            _markupDto = markupDto;
        }

        public override string Descricao
        {
            get { return "Markup"; }
        }

        public override int Codigo
        {
            get { return 2; }
        }

        public override MarkupDto Dto
        {
            // If the stored DTO is a MarkupDtoNull, each read returns a new empty MarkupDto, so
            // the editor always gets a real DTO. Otherwise the stored DTO itself is returned.
            get { return _markupDto.Is<MarkupDtoNull>() ? new MarkupDto() : _markupDto; }
        }
    }
}
