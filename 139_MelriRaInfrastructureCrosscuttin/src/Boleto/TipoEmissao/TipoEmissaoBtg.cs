/*
 * Maps a Btg emission code to Codigo and description. BancoEmite sets 1, BeneficiarioEmite sets 2,
 * and every other value defaults to 2 with a literal text.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoBtg : AbstractTipoEmissao
    {
        public TipoEmissaoBtg(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // An exception from CarregarTipoEmissao is already wrapped once, so it arrives
                // here as the inner layer of a second wrap.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                // The int-to-enum cast never throws, so an out-of-list code is not an error; it
                // just reaches the default.
                switch ((EnumTipoEmissaoBtg)idCodigo)
                {
                    case EnumTipoEmissaoBtg.BancoEmite:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoBtg)EnumTipoEmissaoBtg.BancoEmite);
                        break;

                    case EnumTipoEmissaoBtg.BeneficiarioEmite:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoBtg)EnumTipoEmissaoBtg.BeneficiarioEmite);
                        break;

                    default:

                        // The fallback gives the BeneficiarioEmite code 2 with a fixed
                        // description.
                        this.Codigo = 2;
                        this.Descricao = "Beneficiário emite";
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
