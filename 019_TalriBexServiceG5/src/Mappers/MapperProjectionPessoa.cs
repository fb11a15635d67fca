/*
 * Builds Pessoa object graphs from query rows, where each row is an object array holding the
 * entities read together for one result line. Map first pulls each related entity type out of all
 * rows through its own projection mapper, resolving Uf, Municipio, Pais and CampoPersonalizado
 * references by id. It then builds one Pessoa per distinct id in parallel and attaches every child
 * list whose owner id matches. All lookup lists are finished before the parallel step, which only
 * reads them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.CamposPersonalizados;
using TalriBex.ServiceG5.Mappers.Base.Pessoas;
using TalriBex.ServiceG5.Mappers.Base.Ufs;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.Municipios;
using TalriBex.ServiceG5.Objects.Paises;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionPessoa : MapperProjection<Pessoa>
    {
        /// <summary>
        /// One child mapper per related type, created with this mapper and used only inside Map to
        /// extract and link that type's objects.
        /// </summary>
        private readonly MapperProjectionUf _mapperProjectionUf;
        private readonly MapperProjectionPais _mapperProjectionPais;
        private readonly MapperProjectionMunicipio _mapperProjectionMunicipio;
        private readonly MapperProjectionDocumento _mapperProjectionDocumento;
        private readonly MapperProjectionEndereco _mapperProjectionEndereco;
        private readonly MapperProjectionEnderecoEletronico _mapperProjectionEnderecoEletronico;
        private readonly MapperProjectionTelefone _mapperProjectionTelefone;
        private readonly MapperProjectionRedesAdministradoraDeCartao _mapperProjectionRedesAdministradoraDeCartao;
        private readonly MapperProjectionCampoPersonalizado _mapperProjectionCampoPersonalizado;
        private readonly MapperProjectionInformacaoCampoPersonalizado _mapperProjectionInformacaoCampoPersonalizado;
        private readonly MapperProjectionVeiculo _mapperProjectionVeiculo;

        public MapperProjectionPessoa()
        {
            _mapperProjectionUf = new MapperProjectionUf();
            _mapperProjectionPais = new MapperProjectionPais();
            _mapperProjectionMunicipio = new MapperProjectionMunicipio();
            _mapperProjectionDocumento = new MapperProjectionDocumento();
            _mapperProjectionEndereco = new MapperProjectionEndereco();
            _mapperProjectionEnderecoEletronico = new MapperProjectionEnderecoEletronico();
            _mapperProjectionTelefone = new MapperProjectionTelefone();
            _mapperProjectionRedesAdministradoraDeCartao = new MapperProjectionRedesAdministradoraDeCartao();
            _mapperProjectionCampoPersonalizado = new MapperProjectionCampoPersonalizado();
            _mapperProjectionInformacaoCampoPersonalizado = new MapperProjectionInformacaoCampoPersonalizado();
            _mapperProjectionVeiculo = new MapperProjectionVeiculo();
        }

        /// <summary>
        /// Flattens every row, keeps only the Pessoa instances and returns the first one seen for
        /// each Id, so a person repeated across joined rows appears once.
        /// </summary>
        public override IEnumerable<Pessoa> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<Pessoa>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override IEnumerable<Pessoa> Map(IEnumerable<object[]> allObjs)
        {
            var pessoas = new List<Pessoa>();
            // Ufs and Paises are collected before the lists that look them up. Each lookup uses
            // FirstOrDefault, so a missing parent is passed to the child Map as null.
            var ufs = _mapperProjectionUf.Get(allObjs).ToList();
            var paises = _mapperProjectionPais.Get(allObjs).ToList();
            // Municipios are mapped first so that enderecos below can pair each address with an
            // already mapped municipio. For example, a municipio with UfId 3 is paired with the Uf
            // whose Id is 3, or with null if no such Uf exists.
            var municipios = _mapperProjectionMunicipio.Get(allObjs).Select(municipio => _mapperProjectionMunicipio.Map(municipio, ufs.FirstOrDefault(uf => uf.Id == municipio.UfId))).ToList();
            var documentos = _mapperProjectionDocumento.Get(allObjs).Select(documento => _mapperProjectionDocumento.Map(documento, ufs.FirstOrDefault(uf => uf.Id == documento.UfId))).ToList();
            var enderecos = _mapperProjectionEndereco.Get(allObjs).Select(
                endereco => _mapperProjectionEndereco.Map(endereco,
                    municipios.FirstOrDefault(municipio => municipio.Id == endereco.MunicipioId),
                    paises.FirstOrDefault(pais => pais.Id == endereco.PaisId))).ToList();
            var veiculos = _mapperProjectionVeiculo.Get(allObjs).Select(veiculo => _mapperProjectionVeiculo.Map(veiculo, ufs.FirstOrDefault(uf => uf.Id == veiculo.UfId))).ToList();
            var enderecosEletronicos = _mapperProjectionEnderecoEletronico.Get(allObjs).ToList();
            var telefones = _mapperProjectionTelefone.Get(allObjs).ToList();
            var redesAdministradoraCartoes = _mapperProjectionRedesAdministradoraDeCartao.Get(allObjs).ToList();
            // CampoPersonalizado goes through its own Map over all rows rather than Get. Its
            // result feeds the next line, where each information entry is matched by
            // CampoPersonalizadoId.
            var camposPersonalizados = _mapperProjectionCampoPersonalizado.Map(allObjs).ToList();
            var informacoesCamposPersonalizados = _mapperProjectionInformacaoCampoPersonalizado.Get(allObjs).Select(informacaoCampoPersonalizado => _mapperProjectionInformacaoCampoPersonalizado.Map(informacaoCampoPersonalizado, camposPersonalizados.FirstOrDefault(campoPersonalizado => campoPersonalizado.Id == informacaoCampoPersonalizado.CampoPersonalizadoId))).ToList();
            
            // Keeps only rows whose first element is a Pessoa with Id greater than 4 and a
            // non-empty Nome, so element 0 of every row must be a Pessoa for the cast. Rows are
            // grouped by that Id and only the first row per person is used, so Cliente, Fisica and
            // the other role objects come from that single row.
            Parallel.ForEach(allObjs.Where(pessoa => ((Pessoa) pessoa[0]).Id > 4 && !string.IsNullOrEmpty(((Pessoa) pessoa[0]).Nome)).GroupBy(pessoa => ((Pessoa) pessoa[0]).Id).Select(x => x.FirstOrDefault()), objs =>
            {
                // Each iteration only reads the shared lookup lists and writes to its own pessoa,
                // so no lock is needed until the add.
                var pessoa = objs.To<Pessoa>();
                pessoa.Cliente = objs.To<Cliente>();
                pessoa.Fornecedor = objs.To<Fornecedor>();
                pessoa.Colaborador = objs.To<Colaborador>();
                pessoa.Convenio = objs.To<Convenio>();
                pessoa.Fisica = objs.To<Fisica>();
                pessoa.Juridica = objs.To<Juridica>();
                pessoa.Documentos = documentos.Where(x => x.PessoaId == pessoa.Id).ToList();
                pessoa.Enderecos = enderecos.Where(x => x.PessoaId == pessoa.Id).ToList();
                pessoa.EnderecosEletronicos = enderecosEletronicos.Where(x => x.PessoaId == pessoa.Id).ToList();
                pessoa.Telefones = telefones.Where(x => x.PessoaId == pessoa.Id).ToList();
                pessoa.RedesAdministradoraCartao = redesAdministradoraCartoes.Where(x => x.PessoaId == pessoa.Id).ToList();
                // Custom-field information is matched to the person through IdPai, not PessoaId.
                pessoa.InformacoesCamposPersonalizados = informacoesCamposPersonalizados.Where(x => x.IdPai == pessoa.Id).ToList();
                pessoa.Veiculos = veiculos.Where(x => x.PessoaId == pessoa.Id).ToList();

                // List<T> is not thread-safe, so adds from parallel iterations are serialized. The
                // order of the returned list therefore does not follow row order.
                lock (pessoas)
                    pessoas.Add(pessoa);
            });
            return pessoas;
        }
    }
}
