/*
 * Identifies each field a label layout can print, numbered 1 through 38 without gaps; zero is
 * unnamed, so an uninitialized value matches no field and a new field takes 39.
 */
namespace TalriBex.Framework.Models.Enums.Etiquetas
{
    public enum TipoCampo
    {
        Descricao = 1,
        CodigoInterno = 2,
        Caracteristica = 3,
        UnidadeMedida = 4,
        Marca = 5,
        Observacao = 6,
        Localizacao = 7,
        GradeLinha = 8,
        GradeColuna = 9,
        DescricaoGradeLinhaColuna = 10,
        Quantidade = 11,
        PrecoCusto = 12,
        PrecoVenda = 13,
        PesoLiquido = 14,
        PesoBruto = 15,
        CodigoBarras = 16,
        Nome = 17,
        Telefone = 18,
        /// <summary>
        /// Main address parts (19 to 24) and delivery address parts (25 to 30) run in the same
        /// order: street, district, CEP, municipality, UF, country.
        /// </summary>
        EnderecoPrincipal = 19,
        EnderecoPrincipalBairro = 20,
        EnderecoPrincipalCep = 21,
        EnderecoPrincipalMunicipio = 22,
        EnderecoPrincipalUf = 23,
        EnderecoPrincipalPais = 24,
        EnderecoEntrega = 25,
        EnderecoEntregaBairro = 26,
        EnderecoEntregaCep = 27,
        EnderecoEntregaMunicipio = 28,
        EnderecoEntregaUf = 29,
        EnderecoEntregaPais = 30,
        NomeFantasia = 31,
        Responsavel = 32,
        Documento = 33,
        Email = 34,
        Personalizado = 35,
        PrecoReferencia = 36,
        DescricaoPrecoReferencia = 37,
        Imagem = 38,
    }
}
