/*
 * Minimizes a function of several real parameters by differential evolution within per-parameter
 * bounds. FindMinimum seeds a population uniformly inside the bounds. Each generation then sorts
 * the population by fitness, builds one trial vector per individual from three other distinct
 * individuals, and keeps the trial only if it scores lower. Trials land in a second buffer, so all
 * of a generation's trials are built from the same parents. NumberOfParameters and both bound
 * arrays must be set before calling, and the shared static Random drives every draw.
 */
using System;
using System.Linq;
namespace GALDALOR.Commons.Mathematics.Optimization
{
  public class DifferentialEvolutionOptimizer: IMinimizer
  {
    private static Random rand = new Random();

    public DifferentialEvolutionOptimizer()
    {
      NumberOfGenerations = 1000;
      NumberOfPopulations = 100;
    }

    public int NumberOfParameters { get; set; }
    public double[] LowerParametricBounds { get; set; }
    public double[] UpperParametricBounds { get; set; }

    public int NumberOfGenerations { get; set; }
    public int NumberOfPopulations { get; set; }

    public double[] FindMinimum(Func<double[], double> function)
    {
      var person = new Person[NumberOfPopulations];
      for (int i = 0; i < NumberOfPopulations; i++)
      {
        person[i] = new Person(NumberOfParameters);
      }

      var person2 = new Person[NumberOfPopulations];
      for (int i = 0; i < NumberOfPopulations; i++)
      {
        person2[i] = new Person(NumberOfParameters);
      }

      var chrom1 = new double[NumberOfParameters];
      var chrom2 = new double[NumberOfParameters];

      var range = new double[NumberOfParameters];
      for (int i = 0; i < NumberOfParameters; i++)
      {
        range[i] = UpperParametricBounds[i] - LowerParametricBounds[i];
      }

      for (int ip = 0; ip < NumberOfPopulations; ip++)
      {
        for (int ixP = 0; ixP < NumberOfParameters; ixP++)
        {
          person[ip].Chromosome[ixP] = LowerParametricBounds[ixP] + rand.NextDouble() * range[ixP];
        }
      }

      Eval(function, person);

      for (int generation = 0; generation < NumberOfGenerations; generation++)
      {
        // Sorting puts the lowest fitness at index 0; OrderBy builds a new array of the same
        // Person objects, and person2 indices follow this new order.
        person = person.OrderBy(x => x.Fitness).ToArray();
        for (int ipop = 0; ipop < NumberOfPopulations; ipop++)
        {
          int i1, i2, i3;
          Select3(ipop, out i1, out i2, out i3);
          var ixP = rand.Next(NumberOfParameters);

          // The crossover probability and the differential weight are drawn per individual from
          // normal distributions and clamped to [0, 1].
          double prob = NormalDistribution(0.5, 0.6);
          if (prob > 1.0)
            prob = 1.0;
          if (prob < 0.0)
            prob = 0;
          double lambda = NormalDistribution(0.5, 0.15);
          if (lambda > 1.0)
            lambda = 1.0;
          if (lambda < 0.0)
            lambda = 0.0;
          // Walks all positions cyclically from a random start. Each position takes the mutant
          // value with probability prob, and the last one visited always does, so at least one
          // position changes. With three parameters and start 2, positions 2, 0 and 1 are visited,
          // and position 1 is always mutated.
          for (int j = 0; j < NumberOfParameters; j++)
          {
            if (rand.NextDouble() <= prob || j == NumberOfParameters - 1)
            {
              chrom1[ixP] = person[i3].Chromosome[ixP]
                             + lambda * (person[i1].Chromosome[ixP] - person[i2].Chromosome[ixP]);
            }
            else
            {
              chrom1[ixP] = person[ipop].Chromosome[ixP];
            }
            ixP++;
            if (ixP >= NumberOfParameters)
            {
              ixP -= NumberOfParameters;
            }
          }

          // Reflects a value that leaves the range back across the bound; with an upper bound of
          // 10, a value of 12 becomes 8.
          for (int i = 0; i < NumberOfParameters; i++)
          {
            if (chrom1[i] > UpperParametricBounds[i])
              chrom1[i] = 2 * UpperParametricBounds[i] - chrom1[i];
            if (chrom1[i] < LowerParametricBounds[i])
              chrom1[i] = 2 * LowerParametricBounds[i] - chrom1[i];
          }

          double funValue = function(chrom1);
          // Only a strictly lower value wins, so ties keep the parent.
          if (funValue < person[ipop].Fitness)
          {
            person2[ipop].CopyFeatures(chrom1, funValue);
          }
          else
          {
            person2[ipop].CopyFeatures(person[ipop]);
          }
        }
        for (int i = 0; i < NumberOfPopulations; i++)
        {
          person[i].CopyFeatures(person2[i]);
        }
      }
      // Index 0 held the lowest fitness when the last generation began, and its slot only accepts
      // improvements; the array returned is that individual's own chromosome.
      return person[0].Chromosome;
    }

    private void Eval(Func<double[], double> function, Person[] indiv)
    {
      for (int ipop = 0; ipop < NumberOfPopulations; ipop++)
      {
        indiv[ipop].Fitness = function(indiv[ipop].Chromosome);
      }
    }

    /// <summary>
    /// Draws three distinct indices that also differ from ipop by rejection, which needs at least
    /// four individuals to terminate.
    /// </summary>
    private void Select3(int ipop, out int mate1, out int mate2, out int mate3)
    {
      int j;
      do
      {
        j = rand.Next(NumberOfPopulations);
      } while (j == ipop);
      mate1 = j;

      do
      {
        j = rand.Next(NumberOfPopulations);
      } while (j == ipop || j == mate1);
      mate2 = j;

      do
      {
        j = rand.Next(NumberOfPopulations);
      } while (j == ipop || j == mate1 || j == mate2);
      mate3 = j;

    }
    
    /// <summary>
    /// Box-Muller transform: two uniform draws give a standard normal sample, which is scaled by
    /// sig and shifted by ave.
    /// </summary>
    private static double NormalDistribution(double ave, double sig)
    {
      var u1 = rand.NextDouble();
      var u2 = rand.NextDouble();
      var z = Math.Sqrt(-2 * Math.Log(u1)) * Math.Sin(2 * Math.PI * u2);
      return sig * z + ave;
    }

    private class Person
    {
      public Person(int npara)
      {
        numberOfParameters = npara;
        Chromosome = new double[npara];
      }

      public void CopyFeatures(double[] chrom, double fitness)
      {
        if (chrom.Length != numberOfParameters)
          throw new ArgumentException("Invalid vector size");
        Fitness = fitness;
        for (int i = 0; i < numberOfParameters; i++)
        {
          Chromosome[i] = chrom[i];
        }
      }

      public void CopyFeatures(Person person)
      {
        CopyFeatures(person.Chromosome, person.Fitness);
      }

      public double[] Chromosome;
      public double Fitness;

      private int numberOfParameters;
    }
  }
}
