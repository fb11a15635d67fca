/*
 * Flattens an Emitente into a Pessoa session object, taking identity, tax, address, phone, image
 * and module data from the emitente and its Carteira. The municipality is resolved by
 * MunicipioValueObjectService from the IBGE code of the main national address, and whether the
 * emitente is a Matriz is passed as a flag.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.Autenticacoes.Projections
{
    public static class PessoaProjection
    {
        public static Pessoa Morfar(this Emitente emitente)
        {
            // When IsNull reports the emitente as null, no Pessoa is built and the method returns
            // null.
            if (!emitente.IsNull())
            {
                // Arguments are positional, so their order must match the Pessoa constructor; the
                // Id is passed as a string, and Carteira, its main national address, its Ie and
                // its main phone must all be non-null because each chain is read directly.
                return new Pessoa(
                    emitente.Id.ToString(),
                    emitente.Nome,
                    emitente.Is<Matriz>(),
                    MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(emitente.Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge),
                    emitente.CpfCnpj,
                    emitente.Carteira.Ie.Numero,
                    emitente.RegistroMunicipal,
                    emitente.Carteira.EnderecoPrincipalNacional.Logradouro,
                    emitente.Carteira.EnderecoPrincipalNacional.Complemento,
                    emitente.Carteira.EnderecoPrincipalNacional.Bairro,
                    emitente.Carteira.EnderecoPrincipalNacional.Numero,
                    emitente.Carteira.TelefonePrincipal.Numero,
                    emitente.RamoAtividade,
                    emitente.PontoDeVenda,
                    emitente.Sistema,
                    emitente.Imagem,
                    emitente.ImagemMarcaAgua,
                    emitente.TransparenciaMarcaAgua,
                    emitente.NomeDoResponsavel,
                    emitente.RegimeTributario,
                    emitente.ModulosAdicionais.ToListEmptyWhenNull(),
                    emitente.ObterHabilitadoMEI(),
                    emitente.Carteira.EnderecoPrincipalNacional.Cep,
                    emitente.CpfCnpjFormatado,
                    emitente.NomeFantasia,
                    emitente.IsProdutorRural);
            }
            // PerfilEmpresaProjection.Morfar passes this null on as the company of the session
            // profile.
            return null;
        }
    }
}
