/*
 * Turns a Banrisul emission code into Codigo and description at construction. BancoEmite gives 1,
 * ClienteEmite gives 2, and any other value falls back to 2 with a literal text.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoBanrisul : AbstractTipoEmissao
    {
        public TipoEmissaoBanrisul(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // This is a second wrap over the one in CarregarTipoEmissao, so callers see the
                // same message twice in the exception chain.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoBanrisul)idCodigo)
                {
                    case EnumTipoEmissaoBanrisul.BancoEmite:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoBanrisul)EnumTipoEmissaoBanrisul.BancoEmite);
                        break;

                    case EnumTipoEmissaoBanrisul.ClienteEmite:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoBanrisul)EnumTipoEmissaoBanrisul.ClienteEmite);
                        break;

                    default:

                        // The default reuses ClienteEmite's code 2; its literal text ends with a
                        // period.
                        this.Codigo = 2;
                        this.Descricao = "Cliente emite.";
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
