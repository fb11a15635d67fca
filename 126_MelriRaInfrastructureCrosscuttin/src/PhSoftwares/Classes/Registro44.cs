/*
 * Type 44 participant record. All participant data, from name and registration numbers to address,
 * phone, trade name and country code, is passed unchanged to RegistroParticipante<Registro44>.
 * This class itself only supplies the record code "44".
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
/// Passes itself as the generic argument of RegistroParticipante, which is also where IRegistro's
/// members, apart from Tipo, have to come from.
/// </summary>
public class Registro44 : RegistroParticipante<Registro44>, IRegistro
{
    public Registro44()
    {
    }

    /// <summary>
    /// Passes all fourteen values by position to the base constructor. The mostly string parameters
    /// make the order the only thing that keeps them in the right fields.
    /// </summary>
    public Registro44(string nome,
                      string inscricao,
                      string inscricaoestadual,
                      string endereco,
                      string bairro,
                      string cep,
                      string estado,
                      string municipio,
                      int codigocontabil,
                      string ceinit,
                      string inscricaomunicipal,
                      string telefone,
                      string nomefantasia,
                      int codigopais)
        : base(nome,
               inscricao,
               inscricaoestadual,
               endereco,
               bairro,
               cep,
               estado,
               municipio,
               codigocontabil,
               ceinit,
               inscricaomunicipal,
               telefone,
               nomefantasia,
               codigopais)
    {
    }

    /// <summary>
    /// Overrides the base record code, so this participant data is identified as record type 44.
    /// </summary>
    public override string Tipo => "44";
}
