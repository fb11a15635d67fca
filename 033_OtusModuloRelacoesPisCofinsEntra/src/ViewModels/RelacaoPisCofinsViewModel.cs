/*
 * View model for one entry CST mapping row. ProjectedAsViewModel fills the display properties from
 * the DTO, and ObterDto writes the edited values back into the same DTO. The entry code is shown
 * with its description. A selectable list offers the CST values implementing ICSTPISCOFINSEntrada
 * and is positioned on the DTO's invoice code. Both percentages are copied across unchanged in
 * each direction.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels
{
    public class RelacaoPisCofinsViewModel : ViewModelDtoBase<RelacaoPisCofinsDto>
    {
        public RelacaoPisCofinsViewModel(RelacaoPisCofinsDto dto)
            : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // Loads all CST values to look up the description of the entry code.
            var tributoCstPiscofinsEntrada = ValueObjectService<CSTPISCOFINS, CSTPISCOFINSValueObjectRepository>.ObterTodos();

            // Joins the entry code and the matching value's description with a hyphen, so a code X
            // with description D gives "X-D".
            CodigoDescricaoEntrada = $"{Dto.CodigoEntrada}-{tributoCstPiscofinsEntrada.FirstOrDefault(x => x.Codigo.Equals(Dto.CodigoEntrada)).Descricao}";

            CstPisCofins = new Lista<CodigoDescricaoDto>();
            // Only entry CST values are offered. Each item's Descricao repeats its code in front,
            // in the same "code-description" form, while Codigo stays the bare code used for
            // matching.
            CstPisCofins.Adicionar(ValueObjectService<CSTPISCOFINS, CSTPISCOFINSValueObjectRepository>.ObterTodos().Where(x => x.Is<ICSTPISCOFINSEntrada>())
                .Select(x => new CodigoDescricaoDto {Codigo = x.Codigo, Descricao = $"{x.Codigo}-{x.Descricao}"}));
            // Preselects the item whose code equals the DTO's invoice code, which ObterDto later
            // reads back through ItemSelecionado.
            CstPisCofins.Posicionar(x => x.Codigo.Equals(Dto.CodigoNotaFiscal));
            PercentualPis = Dto.PercentualPis;
            PercentualCofins = Dto.PercentualCofins;
        }

        public string CodigoDescricaoEntrada
        {
            get { return GetProperty(() => CodigoDescricaoEntrada); }
            set { SetProperty(() => CodigoDescricaoEntrada, value); }
        }

        public Lista<CodigoDescricaoDto> CstPisCofins
        {
            get { return GetProperty(() => CstPisCofins); }
            set { SetProperty(() => CstPisCofins, value); }
        }

        public decimal PercentualPis
        {
            get { return GetProperty(() => PercentualPis); }
            set { SetProperty(() => PercentualPis, value); }
        }

        public decimal PercentualCofins
        {
            get { return GetProperty(() => PercentualCofins); }
            set { SetProperty(() => PercentualCofins, value); }
        }

        public RelacaoPisCofinsDto ObterDto()
        {
            Dto.CodigoEntrada = Dto.CodigoEntrada;
            // Reads the selection from the list. ProjectedAsViewModel must have run first, so that
            // CstPisCofins exists and has a selected item.
            Dto.CodigoNotaFiscal = CstPisCofins.ItemSelecionado.Codigo;
            Dto.PercentualPis = PercentualPis;
            Dto.PercentualCofins = PercentualCofins;
            return Dto;
        }
    }
}
