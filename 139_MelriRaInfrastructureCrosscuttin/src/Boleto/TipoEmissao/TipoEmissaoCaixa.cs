/*
 * Maps a Caixa emission code to a fixed Codigo and description at construction. BancoEmite gives
 * 1, ClienteEmite gives 2, and any other value defaults to Codigo 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoCaixa : AbstractTipoEmissao
    {
        public TipoEmissaoCaixa(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // This wraps exceptions already wrapped by CarregarTipoEmissao, producing two
                // nested layers.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoCaixa)idCodigo)
                {
                    case EnumTipoEmissaoCaixa.BancoEmite:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoCaixa.BancoEmite);
                        break;

                    case EnumTipoEmissaoCaixa.ClienteEmite:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoCaixa.ClienteEmite);
                        break;

                    default:

                        // Unmatched codes get ClienteEmite's Codigo 2, with a literal description
                        // in place of the lookup.
                        this.Codigo = 2;
                        this.Descricao = "Cliente emite";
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
