/*
 * Sends fiscal printer commands through EpsonDeclaracoes: it registers a non-fiscal totalizer,
 * opens a fiscal coupon with or without consumer data, records consumer data and applies a
 * subtotal discount or surcharge. Each native call's integer result goes to
 * TratarRetornoDoComando, directly or inside an ExecutarComando lambda. Both coupon-opening
 * overloads then set DocumentoAberto and EstadoDocumentoAberto, state held outside these methods.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public class EpsonDefault
        : EpsonBase
    {
        public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            base.CadastrarTotalizadorNaoFiscal(descricao, entrada);

            // The base check runs first, then a 16-character description throws here, before the
            // device is called.
            if (descricao.Length > 15)
            {
                throw new EcfInformacaoInvalidaException("Máx. 15 caracteres");
            }

            int retorno = 0;
            int codigoRetorno = EpsonDeclaracoes.EPSON_Config_Totalizador_NaoFiscal(descricao, ref retorno);

            TratarRetornoDoComando(codigoRetorno);
        }

        public override void AbrirCupomFiscal()
        {
            ExecutarComando(() =>
            {
                return EpsonDeclaracoes.EPSON_Fiscal_Abrir_Cupom("", "", "", "", 1);
            });

            // These assignments follow the command call, so an exception from ExecutarComando
            // leaves the open-document state unchanged.
            DocumentoAberto = EcfTipo.Documento.CupomFiscal;
            EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
        }

        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            // The document passes through RemoveCaracteresAlfanumerico before the 20-character
            // limit, which IdentificarConsumidor does not do.
            var documento = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(consumidor.Documento), 20);
            var nome = HelperString.CopiarTexto(consumidor.Nome, 30);
            var endereco1 = HelperString.CopiarTexto(consumidor.Endereco, 40);
            var endereco2 = string.Empty;

            // The address is split in two: CopiarTexto gets the whole address with limit 40 for
            // the first line, and for a 95-character address the remaining 55 characters from
            // index 40 go to it with limit 39.
            if (consumidor.Endereco.Length > 40)
            {
                endereco2 = HelperString.CopiarTexto(consumidor.Endereco.Substring(40, consumidor.Endereco.Length - 40), 39);
            }

            ExecutarComando(() =>
            {
                return EpsonDeclaracoes.EPSON_Fiscal_Abrir_Cupom(documento, nome, endereco1,
                    endereco2, 2);
            });

            DocumentoAberto = EcfTipo.Documento.CupomFiscal;
            EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
        }

        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            var documento = HelperString.CopiarTexto(consumidor.Documento, 20);
            var nome = HelperString.CopiarTexto(consumidor.Nome, 30);
            var endereco1 = HelperString.CopiarTexto(consumidor.Endereco, 40);
            var endereco2 = string.Empty;

            if (consumidor.Endereco.Length > 40)
            {
                endereco2 = HelperString.CopiarTexto(consumidor.Endereco.Substring(40, consumidor.Endereco.Length - 40), 39);
            }

            ExecutarComando(() =>
            {
                return EpsonDeclaracoes.EPSON_Fiscal_Dados_Consumidor(documento, nome, endereco1, endereco2, 3);
            });
        }

        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // A zero value returns before the base validation, so no command is sent at all.
            if (descontoAcrescimo.Valor == decimal.Zero)
            {
                return;
            }

            base.TotalizarCupomFiscal(descontoAcrescimo);

            string valorTexto;
            bool ehDesconto;
            bool ehPercentual;

            // The type and value are converted into the flags and text that the lambda below
            // captures.
            TratarTipoEValorDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out ehDesconto, out ehPercentual, out valorTexto);

            ExecutarComando(() =>
            {
                return EpsonDeclaracoes.EPSON_Fiscal_Desconto_Acrescimo_Subtotal(valorTexto, 2, ehDesconto, ehPercentual);
            });
        }
    }
}
