/*
 * Converts an e-commerce order object from the service layer into a PedidoEcommerceDto, copying
 * the header, delivery address, customer, items and payment into nested DTOs. Text fields all go
 * through ToStringEmptyWhenNull, and the discount coupon is the only nested object read with
 * null-conditional access. The delivery address, customer, payment and item list are read
 * directly, so they must be present on the incoming order.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Ecommerces
{
    /// <summary>
    /// Holds a single extension method. It builds the DTO in one object initializer and keeps no
    /// state between calls.
    /// </summary>
    public static class PedidoEcommerceProjection
    {
        /// <summary>
        /// Precondition: endereco_entrega, usuario and pagamento must be non-null, or reading their
        /// members throws NullReferenceException. items must also be non-null, because Select
        /// throws ArgumentNullException on a null source.
        /// </summary>
        public static PedidoEcommerceDto ProjectedAsDto(this Infrastructure.Crosscutting.Service.Ecommerce.Classes.PedidoEcommerce pedido)
        {
            // Payment form and change (troco) are written twice from the same pagamento fields,
            // once at the top level and once inside Pagamento, so both copies always agree. A
            // missing birth date becomes DateTime.MinValue rather than null. A null coupon gives
            // an empty code and a zero percentage. Each item carries quantity, price, product id
            // and grid line and column references, while CodigoInterno and Descricao are left
            // empty.
            var pedidoEcommerceDto = new PedidoEcommerceDto
            {
                Numero = pedido.numero.ToStringEmptyWhenNull(),
                CriadoEm = pedido.criado_em,
                AtualizadoEm = pedido.atualizado_em,
                Status = pedido.status.ToStringEmptyWhenNull(),
                EnvioCodigo = pedido.envio_codigo.ToStringEmptyWhenNull(),
                EnvioDescricao = pedido.envio_descricao.ToStringEmptyWhenNull(),
                EnvioValor = pedido.envio_valor,
                EnderecoEntrega = new EnderecoEntregaEcommerceDto
                {
                    Cep = pedido.endereco_entrega.cep.ToStringEmptyWhenNull(),
                    Logradouro = pedido.endereco_entrega.logradouro.ToStringEmptyWhenNull(),
                    Numero = pedido.endereco_entrega.numero.ToStringEmptyWhenNull(),
                    Complemento = pedido.endereco_entrega.complemento.ToStringEmptyWhenNull(),
                    Referencia = pedido.endereco_entrega.referencia.ToStringEmptyWhenNull(),
                    Bairro = pedido.endereco_entrega.bairro.ToStringEmptyWhenNull(),
                    Municipio = pedido.endereco_entrega.municipio.ToStringEmptyWhenNull(),
                    Uf = pedido.endereco_entrega.uf.ToStringEmptyWhenNull(),
                    Nome = pedido.endereco_entrega.nome.ToStringEmptyWhenNull(),
                    Notas = pedido.endereco_entrega.notas.ToStringEmptyWhenNull()
                },
                Observacao = pedido.observacao.ToStringEmptyWhenNull(),
                Cliente = new ClienteEcommerceDto
                {
                    Nome = pedido.usuario.full_name.ToStringEmptyWhenNull(),
                    Email = pedido.usuario.email.ToStringEmptyWhenNull(),
                    RazaoSocial = pedido.usuario.razao_social.ToStringEmptyWhenNull(),
                    Responsavel = pedido.usuario.responsavel.ToStringEmptyWhenNull(),
                    InformacaoTributaria = pedido.usuario.informacao_tributaria.ToStringEmptyWhenNull(),
                    TipoCadastro = pedido.usuario.tipo_cadastro.ToStringEmptyWhenNull(),
                    Sexo = pedido.usuario.sexo.ToStringEmptyWhenNull(),
                    Cnpj = pedido.usuario.cnpj.ToStringEmptyWhenNull(),
                    Ie = pedido.usuario.ie.ToStringEmptyWhenNull(),
                    Cpf = pedido.usuario.cpf.ToStringEmptyWhenNull(),
                    Rg = pedido.usuario.rg.ToStringEmptyWhenNull(),
                    DataNascimento = pedido.usuario.data_nascimento == null ? System.DateTime.MinValue : pedido.usuario.data_nascimento.GetValueOrDefault(),
                    Celular = pedido.usuario.celular.ToStringEmptyWhenNull(),
                    Telefone = pedido.usuario.telefone.ToStringEmptyWhenNull(),
                },
                Itens = pedido.items.Select(item => new ItemPedidoEcommerceDto
                {
                    Quantidade = item.quantidade,
                    Preco = item.preco,
                    IdSistemaProduto = item.id_sistema_produto,
                    CodigoInterno = string.Empty,
                    Descricao = string.Empty,
                    GradeLinhaReferencia = item.id_grade_linha.ToStringEmptyWhenNull(),
                    GradeColunaReferencia = item.id_grade_coluna.ToStringEmptyWhenNull()
                }).ToListEmptyWhenNull(),
                FormaPagamento = pedido.pagamento.forma.ToStringEmptyWhenNull(),
                Desconto = pedido.desconto,
                CupomDesconto = pedido.cupom_desconto?.codigo_cupom.ToStringEmptyWhenNull() ?? string.Empty,
                PercentualCupomDesconto = pedido.cupom_desconto?.desconto ?? decimal.Zero,
                Troco = pedido.pagamento.troco,
                Retirar = pedido.Retirar,
                Pagamento = new PagamentoEcommerceDto
                {
                    Numero = pedido.pagamento.numero.ToStringEmptyWhenNull(),
                    Parcelas = pedido.pagamento.parcelas,
                    Troco = pedido.pagamento.troco,
                    Juros = pedido.pagamento.juros,
                    Autorizacao = pedido.pagamento.autorizacao.ToStringEmptyWhenNull(),
                    Bandeira = pedido.pagamento.bandeira.ToStringEmptyWhenNull(),
                    Forma = pedido.pagamento.forma.ToStringEmptyWhenNull(),
                    Nsu = pedido.pagamento.nsu.ToStringEmptyWhenNull()
                }
            };

            // The DTO is returned as built, with no further validation.
            return pedidoEcommerceDto;
        }
    }
}
