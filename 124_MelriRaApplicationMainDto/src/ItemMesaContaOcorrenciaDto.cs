/*
 * Holds a table-account occurrence: type description, source and destination tables, time, user
 * name.
 */
using System;

public class ItemMesaContaOcorrenciaDto
{
    private string _descricaoTipoOcorrencia = string.Empty;
    private string _nomeUsuario = string.Empty;
    public string DescricaoTipoOcorrencia 
    {
        get => _descricaoTipoOcorrencia;
        set => _descricaoTipoOcorrencia = value;
    }
    public long MesaOrigem { get; set; }
    public long MesaDestino { get; set; }
    public DateTime DataHora { get; set; }
    public string NomeUsuario
    {
        get => _nomeUsuario;
        set => _nomeUsuario = value;
    }
    /// <summary>
    /// Uses current-culture formatting; origin 3 and destination 7 give "Transferido de 3 para a 7
    /// em &lt;date&gt; por &lt;user&gt;".
    /// </summary>
    public string TransferenciaToText => $"Transferido de {this.MesaOrigem} para a {this.MesaDestino} em {DataHora} por {NomeUsuario}";
}
