/*
 * Builds a BancoBrasil emission type by mapping a numeric code to a fixed Codigo and description.
 * CarregarTipoEmissao casts the int to EnumTipoEmissaoBancoBrasil and handles six members. It
 * assigns Codigo 1 through 6 in listed order, each with text from Utils.RetornarDescricao. Any
 * other value gets Codigo 2, the ClienteEmite code, with a literal description.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoBancoBrasil : AbstractTipoEmissao
    {
        public TipoEmissaoBancoBrasil(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // The inner method already wraps its own exceptions, so a failure surfaces as two
                // nested "Erro ao carregar objeto" exceptions.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoBancoBrasil)idCodigo)
                {
                    case EnumTipoEmissaoBancoBrasil.BancoEmite:

                        // Codigo comes from the literal in each case, not from the incoming int,
                        // so the stored code depends only on which member matched.
                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBancoBrasil.BancoEmite);
                        break;

                    case EnumTipoEmissaoBancoBrasil.ClienteEmite:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBancoBrasil.ClienteEmite);
                        break;

                    case EnumTipoEmissaoBancoBrasil.BancoPreEmiteEClienteComplementa:

                        this.Codigo = 3;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBancoBrasil.BancoPreEmiteEClienteComplementa);
                        break;

                    case EnumTipoEmissaoBancoBrasil.BancoReemite:

                        this.Codigo = 4;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBancoBrasil.BancoReemite);
                        break;

                    case EnumTipoEmissaoBancoBrasil.BancoNaoReemite:

                        this.Codigo = 5;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBancoBrasil.BancoNaoReemite);
                        break;

                    case EnumTipoEmissaoBancoBrasil.CobrancaSemPapel:

                        this.Codigo = 6;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBancoBrasil.CobrancaSemPapel);
                        break;

                    default:

                        // This is the fallback for unmatched values: the same Codigo 2 as
                        // ClienteEmite, but with a fixed string as the description.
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
