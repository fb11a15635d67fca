/*
 * Gathers the values for an InformacaoTransacaoPos through chained setters, then builds it in one
 * call. Each Setar method stores one value on this builder and returns the same instance, so calls
 * can chain in any order. Criar passes the eight stored values to the InformacaoTransacaoPos
 * constructor.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico; namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{ using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas; using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;

 public class InformacaoTransacaoPosFactory { private

 string codigoAutorizacao;
  private
   string codigoPagamentoNsu;
    private
     string descricao;
      private
       bool isDebito;
        private
        PessoaHistorico pessoaHistorico;
         private
         Pessoa administradoraCartao;
          private
           Taxa taxa; private
           decimal valor; public
           virtual InformacaoTransacaoPosFactory SetarPessoa(PessoaHistorico pessoa) {
            // Holds a PessoaHistorico, while the card administrator is stored separately as a
            // plain Pessoa.
            pessoaHistorico = pessoa; return
 this; }
              public virtual
               InformacaoTransacaoPosFactory SetarDescricao(string descricao) {
                  this.descricao = descricao;
                  return this;
              }
 public virtual InformacaoTransacaoPosFactory
 SetarIsDebito(
 bool


isDebito         )
 {
   // Stays false if never called.
   this.isDebito = isDebito; return


   this;
 }


 /// <summary>
 /// Criar checks nothing, so unset strings and references arrive as null and valor as 0; the
 /// builder keeps its values, so a second Criar reuses them.
 /// </summary>
 public virtual InformacaoTransacaoPosFactory SetarValor(decimal valor) { this.valor = valor; return this; } public virtual InformacaoTransacaoPosFactory SetarCodigoAutorizacao(string codigoAutorizacao) { this.codigoAutorizacao = codigoAutorizacao; return this; } public virtual InformacaoTransacaoPosFactory SetarCodigoPagamentoNsu(string codigoPagamentoNsu) { this.codigoPagamentoNsu = codigoPagamentoNsu; return this; } public virtual InformacaoTransacaoPosFactory SetarTaxa(Taxa taxa) { this.taxa = taxa; return this; } public virtual InformacaoTransacaoPosFactory SetarAdministradoraCartao(Pessoa administradoraCartao) { this.administradoraCartao = administradoraCartao; return this; } public virtual InformacaoTransacaoPos Criar() { return new InformacaoTransacaoPos(pessoaHistorico, descricao, isDebito, valor, codigoAutorizacao, codigoPagamentoNsu, taxa, administradoraCartao); } } }
