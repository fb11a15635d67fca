/*
 * Null object for DadosVeiculoMaquinaEquipamentoDto. Each overridden text property returns
 * String.Empty, and Quilometragem and Horimetro return Decimal.Zero. Callers can read every listed
 * field of an absent record without checking for null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class DadosVeiculoMaquinaEquipamentoDtoNull : DadosVeiculoMaquinaEquipamentoDto
    {
          public override System.String RazaoSocial
          {
            get { return System.String.Empty; }
          }
        
          public override System.String InscricaoEstadual
          {
            get { return System.String.Empty; }
          }
        
          public override System.String Cnpj
          {
            get { return System.String.Empty; }
          }
        
          public override System.String Cpf
          {
            get { return System.String.Empty; }
          }
        
          public override System.String Placa
          {
            get { return System.String.Empty; }
          }
        
          /// <summary>
          /// Uses zero rather than a sentinel, so arithmetic over an absent record contributes
          /// nothing.
          /// </summary>
          public override System.Decimal Quilometragem
          {
            get { return System.Decimal.Zero; }
          }
        
          public override System.String UnidadeConsumidora
          {
            get { return System.String.Empty; }
          }
        
          public override System.Decimal Horimetro
          {
            get { return System.Decimal.Zero; }
          }
        
          public override System.String Observacao
          {
            get { return System.String.Empty; }
          }
    }
}
