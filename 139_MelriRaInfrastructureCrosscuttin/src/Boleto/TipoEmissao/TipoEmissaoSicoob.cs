/*
 * Maps a Sicoob emission code to a fixed Codigo and description at construction. SicoobEmite gives
 * 1, BeneficiarioEmite gives 2, and any other value falls back to 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoSicoob : AbstractTipoEmissao
    {
        public TipoEmissaoSicoob(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // A failure is wrapped once inside CarregarTipoEmissao and once more here with the
                // same message.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                // The cast accepts any int, so codes outside the enum simply fall through to the
                // default.
                switch ((EnumTipoEmissaoSicoob)idCodigo)
                {
                    case EnumTipoEmissaoSicoob.SicoobEmite:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoSicoob)EnumTipoEmissaoSicoob.SicoobEmite);
                        break;

                    case EnumTipoEmissaoSicoob.BeneficiarioEmite:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoSicoob)EnumTipoEmissaoSicoob.BeneficiarioEmite);
                        break;

                    default:

                        // The default gives BeneficiarioEmite's Codigo 2 and sets the description
                        // from a literal rather than a lookup.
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
