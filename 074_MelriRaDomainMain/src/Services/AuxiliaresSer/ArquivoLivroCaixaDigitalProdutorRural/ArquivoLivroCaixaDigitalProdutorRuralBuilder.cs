using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural
{
    /// <summary>
    /// Fluent builder for the digital cash book file: create it with Init, supply properties,
    /// accounts and movements, call GerarArquivo, then SalvarAquivo. Each step returns this so
    /// calls can be chained in that order.
    /// </summary>
    public class ArquivoLivroCaixaDigitalProdutorRuralBuilder
    {
        #region Membros
        
        /// <summary>
        /// Set only through the private constructor, so an instance made with the public
        /// parameterless constructor has no parameters.
        /// </summary>
        private readonly ParametrosArquivoLivroCaixaDigitalProdutorRural _parametros;

        /// <summary>
        /// These three stay null until their Com methods are called, and GerarArquivo passes them
        /// on as they are, null included.
        /// </summary>
        private IEnumerable<PropriedadeRural> _propriedadesRurais;
        private IEnumerable<Conta> _contas;
        private IEnumerable<MovimentoConta> _movimentosContas;
        
        /// <summary>
        /// Created once per builder by CriarArquivo; the same instance is filled by GerarArquivo
        /// and later saved and read by SalvarAquivo.
        /// </summary>
        private ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>> _arquivo;
        #endregion
        
        #region Construtores
        
        ///<summary>Construtor para gerar o arquivo Livro Caixa Digital Produtor Rural </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArquivoLivroCaixaDigitalProdutorRuralBuilder(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros)
        {
            _parametros = parametros;

            // The file must exist before GerarArquivo or SalvarAquivo run; the public
            // parameterless constructor skips this step, leaving _arquivo null.
            CriarArquivo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoLivroCaixaDigitalProdutorRuralBuilder()
        {
        }
        #endregion

        #region Metodos

        ///<summary>
        ///     Descrição: Metodo responsavel por criar uma nova instancia do builder de Arquivo Livro Caixa Digital Produtor Rural  
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoLivroCaixaDigitalProdutorRuralBuilder Init(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros, IUsuarioIdentity usuarioIdentity)
        {
            // The usuarioIdentity argument is not used here; only the parameters reach the
            // builder.
            return new ArquivoLivroCaixaDigitalProdutorRuralBuilder(parametros);
        }

        ///<summary>
        ///     Descrição: Metodo responsavel por informar lista de Propriedades da Empresa.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoLivroCaixaDigitalProdutorRuralBuilder ComPropriedadesRurais(IEnumerable<PropriedadeRural> propriedadesRurais)
        {
            // The sequence reference is stored as given, so a deferred query is enumerated later,
            // when the block is built.
            var propriedadesRuraisList = propriedadesRurais;

             _propriedadesRurais = propriedadesRuraisList;
            return this;
        }
        
        ///<summary>
        ///     Descrição: Metodo responsavel por informar lista de Contas.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoLivroCaixaDigitalProdutorRuralBuilder ComContas(IEnumerable<Conta> contas)
        {
            var contasList = contas;
            
             _contas = contasList;
            return this;
        }
        
        ///<summary>
        ///     Descrição: Metodo responsavel por informar lista de Movimentos Conta.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoLivroCaixaDigitalProdutorRuralBuilder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta)
        {
            var movimentosContaList = movimentosConta;
            
             _movimentosContas = movimentosContaList;
            return this;
        }

        ///<summary>
        ///     Descrição: Metodo responsavel por gerar o arquivo.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoLivroCaixaDigitalProdutorRuralBuilder GerarArquivo()
        {
            // Properties, accounts and movements must already be supplied before this call,
            // because they are handed over at this moment.
            ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault.Init(_propriedadesRurais, _contas, _movimentosContas)
                .CriarBlocoDefault(_parametros, _arquivo);

            return this;
        }
        
        ///<summary>
        ///     Descrição: Metodo responsavel por salvar o arquivo e retornar o seu conteudo.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<string> SalvarAquivo()
        {
            ((ArquivoDefault)_arquivo.Arquivo.Versao).Salvar();

            // Returns the content after Salvar has run, so the lines reflect what was saved.
            return ((ArquivoDefault) _arquivo.Arquivo.Versao).ConteudoDoArquivo;
        }
        
        ///<summary>
        ///     Descrição: Método responsável por criar o arquivo do registro.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>> CriarArquivo()
        {
            return _arquivo = new ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>();
        }
        
        #endregion
    }
}
