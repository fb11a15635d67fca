/*
 * Text field sources numbered from 1, running from Descricao = 1 through Email = 34 in declaration
 * order, so 0, the default value, names no member. Inserting a member shifts every later number;
 * for example, EnderecoEntrega is 25 only because of its position.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoCampoTexto
    {
        Descricao = 1,
        CodigoInterno,
        Caracteristica,
        UnidadeMedida,
        Marca,
        Observacao,
        Localizacao,
        GradeLinha,
        GradeColuna,
        DescricaoCompleta,
        Quantidade,
        PrecoCusto,
        PrecoVenda,
        PesoLiquido,
        PesoBruto,
        CodigoBarra,
        Nome,
        Telefone,
        EnderecoPrincipal,
        EnderecoPrincipalBairro,
        EnderecoPrincipalCep,
        EnderecoPrincipalMunicipio,
        EnderecoPrincipalUf,
        EnderecoPrincipalPais,
        EnderecoEntrega,
        EnderecoEntregaBairro,
        EnderecoEntregaCep,
        EnderecoEntregaMunicipio,
        EnderecoEntregaUf,
        EnderecoEntregaPais,
        NomeFantasia,
        Responsavel,
        Documento,
        Email
    }
}
