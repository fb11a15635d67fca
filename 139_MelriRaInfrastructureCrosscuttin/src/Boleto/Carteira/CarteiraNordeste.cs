/*
 * Describes a Banco do Nordeste boleto carteira. The parameterless constructor only sets Banco
 * from the numeric code 4. The int constructor runs Carregar, which sets Banco to a BancoNordeste
 * and maps five enum members to carteiras 1, 2, 4, 5 and 6. Descriptions come from
 * Utils.RetornarDescricao, and Tipo is "S" throughout.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraNordeste : AbstractCarteira
    {
        public CarteiraNordeste()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(4);
            }
            catch (System.Exception ex)
            {
                // Errors are rethrown as a plain Exception, with the original as InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraNordeste(int carteira)
        {
            try
            {
                // Carregar wraps its own failures, so the caller gets a double-wrapped exception.
                this.Carregar(carteira);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        private void Carregar(int carteira)
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoNordeste();
                // The switch has no default. An int that matches none of the five members leaves
                // the carteira fields unchanged, with only Banco set.
                switch ((EnumCarteirasNordeste)carteira)
                {
                    case EnumCarteirasNordeste.CobrancaSimplesEscrituralBoletoEmitidoPeloBanco:
                        this.NumeroCarteira = 1;
                        // Enum ToString yields the member name, so for the first four members
                        // Codigo is the long member name, not a number.
                        this.Codigo = EnumCarteirasNordeste.CobrancaSimplesEscrituralBoletoEmitidoPeloBanco.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasNordeste.CobrancaSimplesEscrituralBoletoEmitidoPeloBanco);
                        break;
                    case EnumCarteirasNordeste.CobrancaVinculadaBoletoEmitidoPeloBanco:
                        this.NumeroCarteira = 2;
                        this.Codigo = EnumCarteirasNordeste.CobrancaVinculadaBoletoEmitidoPeloBanco.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasNordeste.CobrancaVinculadaBoletoEmitidoPeloBanco);
                        break;
                    case EnumCarteirasNordeste.CobrancaSimplesBoletoEmitidoPeloCliente:
                        this.NumeroCarteira = 4;
                        this.Codigo = EnumCarteirasNordeste.CobrancaSimplesBoletoEmitidoPeloCliente.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasNordeste.CobrancaSimplesBoletoEmitidoPeloCliente);
                        break;
                    case EnumCarteirasNordeste.CobrancaVinculadaBoletoEmitidoPeloCliente:
                        this.NumeroCarteira = 5;
                        this.Codigo = EnumCarteirasNordeste.CobrancaVinculadaBoletoEmitidoPeloCliente.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasNordeste.CobrancaVinculadaBoletoEmitidoPeloCliente);
                        break;
                    // Unlike the other branches, Codigo here is the literal "I" rather than the
                    // member name.
                    case EnumCarteirasNordeste.CobrancaSimplificadaSemRegistro:
                        this.NumeroCarteira = 6;
                        this.Codigo = "I";
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasNordeste.CobrancaSimplificadaSemRegistro);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
