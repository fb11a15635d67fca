/*
 * Describes how a Pessoa is read: SqlQuery returns one join chain rooted at Pessoa. Role and kind
 * records such as Cliente, Fisica and Juridica are found through foreign keys held on Pessoa.
 * Child lists are found through their own PessoaId. Pais, Municipio and Uf are reached through
 * Endereco and Veiculo.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.Municipios;
using TalriBex.ServiceG5.Objects.Paises;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Objects.Ufs;
using TalriBex.ServiceG5.Queries.Base;

using static TalriBex.ServiceG5.Types.Modulo;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class PessoaQuery : Query<Pessoa>
    {
        /// <summary>
        /// Joins of the form pe.Id == x.PessoaId can match many rows, so a person with two Endereco
        /// and three Telefone yields six joined rows. Custom fields come in two steps:
        /// CampoPersonalizado is limited to the Pessoas module, then InformacaoCampoPersonalizado
        /// must match both that field and this person through IdPai.
        /// </summary>
        public override SqlSelect<Pessoa> SqlQuery()
            => new SqlSelect<Pessoa>("")
                .LeftJoin<Pessoa, Cliente>((pe,   cli)   => pe.ClienteId == cli.Id)
                .LeftJoin<Pessoa, Fornecedor>((pe,   forn)  => pe.FornecedorId == forn.Id)
                .LeftJoin<Pessoa, Colaborador>((pe,   colab) => pe.ColaboradorId == colab.Id)
                .LeftJoin<Pessoa, Convenio>((pe,   conv)  => pe.ConvenioId == conv.Id)
                .LeftJoin<Pessoa, Fisica>((pe,   fis)   => pe.FisicaId == fis.Id)
                .LeftJoin<Pessoa, Juridica>((pe,   jur)   => pe.JuridicaId == jur.Id)
                .LeftJoin<Pessoa, Endereco>((pe,   ende)  => pe.Id == ende.PessoaId)
                .LeftJoin<Endereco, Pais>((ende, pais)  => pais.Id == ende.PaisId)
                .LeftJoin<Endereco, Municipio>((ende, mun)   => ende.MunicipioId == mun.Id)
                .LeftJoin<Municipio, Uf>((mun, uf)    => mun.UfId == uf.Id)
                .LeftJoin<Pessoa, Documento>((pe,   doc)   => pe.Id == doc.PessoaId)
                .LeftJoin<Pessoa, EnderecoEletronico>((pe,   endeElet) => pe.Id == endeElet.PessoaId)
                .LeftJoin<Pessoa, Telefone>((pe,   tel)   => pe.Id == tel.PessoaId)
                .LeftJoin<Pessoa, Veiculo>((pe,   ve)    => pe.Id == ve.PessoaId)
                .LeftJoin<Veiculo, Uf>((ve, ufVe)  => ve.UfId == ufVe.Id)
                .LeftJoin<Pessoa, RedeAdministradoraCartao>((pe,   readm)  => pe.Id == readm.PessoaId)
                .LeftJoin<CampoPersonalizado>(cp                         => cp.Modulo == Pessoas)
                .LeftJoin<Pessoa, CampoPersonalizado, InformacaoCampoPersonalizado>((pe,   cp, icp) => pe.Id == icp.IdPai && cp.Id == icp.CampoPersonalizadoId);
    }
}
