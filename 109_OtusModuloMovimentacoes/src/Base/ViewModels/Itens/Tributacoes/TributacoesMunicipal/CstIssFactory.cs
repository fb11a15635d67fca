/*
 * Picks the ISS view model for an ISSDto by testing the flags on its CstIss in order. It falls
 * back to ISSBaseViewModel when no flag is set.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    public class CSTISSFactory
    {
        #region Métodos Públicos
        public IISSViewModel Criar(ISSDto dto)
        {
            // The tests run in order, so a CST with more than one flag set gets the first match.
            if (dto.CstIss.IsNormal)
                return new ISSNormalViewModel(dto);

            if (dto.CstIss.IsSubstituto)
                return new ISSSubstitutoViewModel(dto);

            if (dto.CstIss.IsRetido)
                return new ISSRetidoViewModel(dto);

            return new ISSBaseViewModel(dto);
        }
        #endregion

    }
}
